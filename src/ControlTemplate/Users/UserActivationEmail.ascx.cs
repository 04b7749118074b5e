/*
 * User control that supplies an activation link for the signed-in member: the user ID and email
 * from the current member ticket are each 3DES-encrypted with the UserActivationKey app setting
 * and URL-encoded into the query string.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.Framework.Member;
using Dalravik.Framework.ValidManager;
using Dalravik.WebUI;

namespace ElroVia.ControlTemplate.Users
{
    public partial class UserActivationEmail : TemplateAscx
    {
        string key = ConfigurationManager.AppSettings["UserActivationKey"];
        public string ActivationUrl
        {
            get
            {
                // The link is built lazily on first read and cached in _activationUrl; a null or
                // empty value, including one assigned through the setter, makes the next read
                // rebuild it.
                if (string.IsNullOrEmpty(this._activationUrl))
                {
                    this._activationUrl = string.Format("http://www.dalravik.example/Users/UserActivation.aspx?user={0}&code={1}", Server.UrlEncode(PageBase.Encrypt3DES(MemberTicket.Current.UserID.ToString(), key)), Server.UrlEncode(PageBase.Encrypt3DES(MemberTicket.Current.Email, key)));

                }
                return _activationUrl;
            }
            set
            {
                _activationUrl = value;
            }
        }
        string _activationUrl = null;
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        
    }
}
