/*
 * Customer page whose code-behind only calls the base page's IsLogin check on every load,
 * postbacks included. All other content comes from the markup and the CustomerLeftList control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;
using Dalravik.Framework.WebPay;

namespace ElroVia.Customer
{
    public class InviteFriend : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefDefault;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();  
            
        }
    }
}
