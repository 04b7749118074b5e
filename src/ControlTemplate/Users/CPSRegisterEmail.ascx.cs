/*
 * Supplies values to an email template. The UserName, Amount, Code and Date properties read
 * ControlParamter and fall back to null or zero when a key is missing. ActivationUrl builds an
 * activation link from the current member's user ID and email, each 3DES-encrypted with the
 * configured key and URL-encoded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Configuration;

using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
using Dalravik.Framework.Member;

namespace ElroVia.ControlTemplate.Users
{
    public partial class CPSRegisterEmail : Dalravik.WebUI.TemplateAscx
    {
        /// <summary>
        /// Read once per control instance; the same key encrypts both query values.
        /// </summary>
        private string key = ConfigurationManager.AppSettings["UserActivationKey"];
        private string _activationUrl = null;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public string UserName
        {
            get
            {
                if (!ControlParamter.ContainsKey("UserName"))
                {
                    return null;
                }
                else
                    return (string)ControlParamter["UserName"];
            }
        }

        public decimal Amount
        {
            get
            {
                // The stored value must be a boxed decimal. A boxed int or double makes the
                // unboxing cast throw InvalidCastException.
                if (!ControlParamter.ContainsKey("Amount"))
                {
                    return 0.00m;
                }
                else
                    return (decimal)ControlParamter["Amount"];
            }
        }

        public string Code
        {
            get
            {
                if (!ControlParamter.ContainsKey("Code"))
                {
                    return null;
                }
                else
                    return (string)ControlParamter["Code"];
            }
        }

        /// <summary>
        /// The stored value must be a boxed int for the cast below to succeed.
        /// </summary>
        public int Date
        {
            get
            {
                if (!ControlParamter.ContainsKey("Date"))
                {
                    return 0;
                }
                else
                    return (int)ControlParamter["Date"];
            }
        }


        public string ActivationUrl
        {
            get
            {
                // The link is built on first read and then cached. A null or empty value from the
                // setter makes the next read rebuild it from MemberTicket.Current.
                if (string.IsNullOrEmpty(_activationUrl))
                {
                    // URL-encoding keeps the encrypted text intact as query values.
                    _activationUrl = string.Format("http://www.shop.example/Users/UserActivation.aspx?user={0}&code={1}",
                    Server.UrlEncode(PageBase.Encrypt3DES(MemberTicket.Current.UserID.ToString(),key)),
                     Server.UrlEncode(PageBase.Encrypt3DES(MemberTicket.Current.Email, key)));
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
