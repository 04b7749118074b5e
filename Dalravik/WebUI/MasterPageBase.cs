using System.Web.UI;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Base class of the site's master pages.
    /// </summary>
    public class MasterPageBase : MasterPage
    {
    }
}
