/*
 * Checks login on every request; on the first load it asks UserInfoWebService.CheckUserActivation
 * whether the current user is activated and stores the answer in emailState for the markup.
 */
namespace ElroVia.Customer
{
    using Dalravik.DB;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using System;

    public class EmailVerifySucceed : PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefCommendRegister;
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefChangepassword;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
            if (!IsPostBack)
            {
                ElroVia.WebService.UserInfoWebService userService = new ElroVia.WebService.UserInfoWebService();
                emailState = userService.CheckUserActivation();
            }
        }

        /// <summary>
        /// Starts false, so on a postback, where the check is not run, the page shows the
        /// not-activated state.
        /// </summary>
        public bool emailState = false;
    }
}
