/*
 * Customer page whose code-behind runs the base page's IsLogin check only on the first request;
 * postbacks skip it. All other content comes from the markup and CustomerLeftList.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;

namespace ElroVia.Customer
{
    public class MyPoint : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefMyPoint;
        protected Dalravik.WebUI.WebControl.HtmlResource jsCustomer;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                IsLogin();
            }
        }
    }
}
