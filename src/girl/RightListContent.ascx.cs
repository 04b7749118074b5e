using System.Web.UI;

namespace ElroVia.girl
{
    /// <summary>The contest's side column shared by the List and WeekList pages.</summary>
    public class RightListContent : UserControl
    {
    }
}
