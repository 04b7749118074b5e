/*
 * Supplies the data for an activation mail from the query string. UserID and Email are read
 * straight from it, and UserName is looked up through UserInforModule. ActivationUrl builds a link
 * whose user and code parameters are the ID and the mail, each passed through PageBase.Encrypt3DES
 * with the UserActivationKey setting and then URL-encoded.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.Mail.Template
{
    public class MailUserActivation : System.Web.UI.Page
    {
        /// <summary>
        /// 激活链接
        /// </summary>
        public string ActivationUrl
        {
            set
            {
                _activationUrl = value;
            }
            get
            {
                // The link is built on first read and then cached in _activationUrl; a value set
                // from outside wins, but setting null or an empty string makes the next read
                // rebuild it.
                if(string.IsNullOrEmpty(_activationUrl))
                {
                    _activationUrl = string.Format("http://www.shop.example/Users/UserActivation.aspx?user={0}&code={1}", 
                        Server.UrlEncode(Dalravik.WebUI.PageBase.Encrypt3DES(UserID.ToString(),key)), 
                        Server.UrlEncode(Dalravik.WebUI.PageBase.Encrypt3DES(Email,key)));
                }
                return _activationUrl;
            }
        }

        
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 加密key
        /// </summary>
        string key = System.Configuration.ConfigurationManager.AppSettings["UserActivationKey"];

        string _activationUrl = null;

        /// <summary>
        /// 获得用户ID
        /// </summary>
        public int UserID
        {
            get
            {
                if (Request.QueryString["UserID"] != null)
                {
                    // An absent key gives 0; a present but non-numeric value makes Convert.ToInt32
                    // throw.
                    return Convert.ToInt32(Request.QueryString["UserID"]);
                }
                else 
                { 
                    return 0;
                }                
            }
        }

        /// <summary>
        /// 获得用户名
        /// </summary>
        public string UserName
        {
            get
            {
                if (Request.QueryString["UserID"] != null)
                {
                    // A new module and a new lookup run on every read of this property; nothing is
                    // cached.
                    UserInforModule module = BizModule.CreateModule<UserInforModule>();

                    return module.GetUserName(Convert.ToInt32(Request.QueryString["UserID"]));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获得用户邮箱
        /// </summary>
        public string Email
        {
            get
            {
                // The value is returned as given, or null when absent, and this is what
                // ActivationUrl puts into its code parameter.
                if (Request.QueryString["Email"] != null)
                {
                    return Request.QueryString["Email"];
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
