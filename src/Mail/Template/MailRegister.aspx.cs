/*
 * Mail template page that exposes query-string values as public properties. UserID, Email, Amount,
 * Code and Date each return a default (0, null or 0.00) when their key is missing and convert the
 * text otherwise. UserName looks up the name for the UserID value. ActivationUrl combines the
 * 3DES-encrypted, URL-encoded user ID and email into an activation link, using the key from the
 * UserActivationKey app setting.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.Mail.Template
{
    public class MailRegister : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Read from app settings once per page instance. It is the 3DES key for both encrypted
        /// parts of ActivationUrl.
        /// </summary>
        private string key = ConfigurationManager.AppSettings["UserActivationKey"];

        public int UserID
        {
            get
            {
                if (Request.QueryString["UserID"] == null)
                {
                    return 0;
                }

                // Non-numeric text makes Convert.ToInt32 throw a FormatException.
                return Convert.ToInt32(Request.QueryString["UserID"]);
            }
        }

        public string UserName
        {
            get
            {
                if (Request.QueryString["UserID"] == null)
                {
                    return null;
                }

                UserInforModule userModule = BizModule.CreateModule<UserInforModule>();
                // Reads the UserID query key again instead of the UserID property. The user module
                // is called on every read of this property.
                return userModule.GetUserName(Convert.ToInt32(Request.QueryString["UserID"]));

            }
        }

        public string Email
        {
            get
            {
                if (Request.QueryString["Email"] == null)
                {
                    return null;
                }

                return Request.QueryString["Email"];
            }
        }

        public decimal Amount
        {
            get
            {
                if (Request.QueryString["Amount"] == null)
                {
                    return 0.00M;
                }

                // Convert.ToDecimal parses with the current culture's number format, so the
                // decimal separator follows the server culture.
                return Convert.ToDecimal(Request.QueryString["Amount"]);
            }
        }

        public string Code
        {
            get
            {
                if (Request.QueryString["Code"] == null)
                {
                    return null;
                }

                return Request.QueryString["Code"];
            }
        }

        public int Date
        {
            get
            {
                if (Request.QueryString["Date"] == null)
                {
                    return 0;
                }

                // The date arrives as a plain integer; no date parsing is done here.
                return Convert.ToInt32(Request.QueryString["Date"]);
            }
        }

        private string _activationUrl = null;
        public string ActivationUrl
        {
            get
            {
                // The link is built on first read and then cached. A value that is set is kept
                // unless it is null or empty, in which case the next read rebuilds the link.
                if (string.IsNullOrEmpty(_activationUrl))
                {
                    _activationUrl = string.Format("http://www.dalravik.com/Users/UserActivation.aspx?user={0}&code={1}",
                        Server.UrlEncode(PageBase.Encrypt3DES(UserID.ToString(), key)), Server.UrlEncode(PageBase.Encrypt3DES(Email.ToString(), key)));
                }

                return _activationUrl;
            }
            set
            {
                _activationUrl = value;
            }
        }
    }
}
