/*
 * Keeps the page to signed-in members: on load, an anonymous visitor is redirected to Login.aspx,
 * which brings him back here.
 */
using System;
using System.Web;
using System.Web.UI;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;

namespace ElroVia.Customer
{
    public class ProductNotify : Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// Each renders nothing when its file is missing from the site.
        /// </summary>
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();           
        }
    }

}
