/*
 * Code-behind for the registration-saved page, which declares one style resource and runs the
 * inherited IsLogin check on each load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;

namespace ElroVia.Customer
{
    public partial class RegisterSaveSuccess : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefRegisterSaveSuccess;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
        }
    }
}
