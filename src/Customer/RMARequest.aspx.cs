/*
 * Code-behind for a customer page that extends the shared page base, declares its style resources
 * and the left-hand customer list control, and on each load runs the inherited IsLogin check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;

namespace  ElroVia.Customer
{
    public partial class RMARequest : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource2;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before anything else on the page is
            // handled.
            IsLogin();
        }
    }
}
