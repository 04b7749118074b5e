/*
 * Page whose code-behind does nothing on load, so everything it shows comes from its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using Dalravik.Framework.Member;

namespace ElroVia.Promotion
{
    public class OneAnnPrize : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {           
           
        }
    }
}
