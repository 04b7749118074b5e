/*
 * A login-checked page. Page_Load only calls IsLogin, and the public GetUserAddress returns the
 * current member's address table from UserAddressModule.
 */
namespace ElroVia.Customer
{
    using Dalravik.DB;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using System;

    public class ShippingInfo : PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefShippingInfo;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefReadAreas;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
        }

        /// <summary>
        /// Returns null when there is no UserID cookie. The cookie only gates the lookup: its value
        /// is never parsed, and the ID comes from MemberTicket.Current. An empty cookie value
        /// leaves userID at 0, and the module is still queried with 0.
        /// </summary>
        public System.Data.DataTable GetUserAddress()
        {
            System.Web.HttpCookie customerInfo = System.Web.HttpContext.Current.Request.Cookies["UserID"];
            if (customerInfo == null)
            {
                return null;
            }
            else
            {
                int userID = 0;
                if (!String.IsNullOrEmpty(customerInfo.Value))
                    userID = Dalravik.Framework.Member.MemberTicket.Current.UserID;

                UserAddressModule userAddModule = BizModule.CreateModule<UserAddressModule>();
                return userAddModule.GetUserAddress(userID);
            }
            
        }
    }
}
