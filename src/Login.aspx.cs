/*
 * Works out where the login page should return the user to and stores it in BackUrl: the
 * application root by default, then the referring page when it lies under that root, then a local
 * ReturnUrl query value, which overrides both.
 */
namespace ElroVia
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;

    public partial class Login : System.Web.UI.Page
    {
        protected string BackUrl { get; set; }
        protected HtmlResource cssRefCommendRegister;
        protected HtmlResource jsRefValid;
        protected HtmlResource jsRefMyValid;
        protected HtmlResource jsRefMemberRule;
        protected HtmlResource jsRefMembership;

        protected void Page_Load(object sender, EventArgs e)
        {
            BackUrl = VirtualPathUtility.ToAbsolute("~/");
            //跳向登录页面前的页面
            if (Request.UrlReferrer != null && Request.UrlReferrer.AbsolutePath.StartsWith(BackUrl))
            {
                BackUrl = Request.UrlReferrer.PathAndQuery;
            }
            if (!String.IsNullOrEmpty(Request.QueryString["ReturnUrl"]) && Dalravik.Framework.Web.Utility.IsLocalUrl(Request.QueryString["ReturnUrl"]))
            {
                // A user who is already signed in is sent straight to the local ReturnUrl, and the
                // request ends before BackUrl is touched.
                if (HttpContext.Current.User.Identity.IsAuthenticated)
                {
                    Response.Redirect(Request.QueryString["ReturnUrl"]);
                    Response.End();
                }
                BackUrl = Request.QueryString["ReturnUrl"];
            }
        }
    }
}
