/*
 * Activates a user account from an emailed link on the first, non-postback load: the "user" and
 * "code" query values are HTML-decoded and 3DES-decrypted with the UserActivationKey app setting,
 * and the activation module's answer is stored in result.
 */
using System;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using System.Configuration;

namespace ElroVia.Users
{
    public partial class UserActivation : PageBase
    {
        /// <summary>
        /// Stays false unless both query values are present, decrypt to usable values and the
        /// module accepts them.
        /// </summary>
        public bool result = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["user"] != null && Request.QueryString["code"] != null)
                {
                    string key = System.Configuration.ConfigurationManager.AppSettings["UserActivationKey"];
                    int userID = 0;
                    // If the decrypted text is not an integer, userID stays 0 and the activation
                    // call below is skipped.
                    int.TryParse(Decrypt3DES(Server.HtmlDecode(Request.QueryString["user"].Trim()), key), out userID);
                    string code = null;
                    //邮件激活码
                    code = Decrypt3DES(Server.HtmlDecode(Request.QueryString["code"].Trim()), key);

                    if (userID != 0 && string.IsNullOrEmpty(code) == false)
                    {
                        result = BizModule.CreateModule<UserInforModule>().ActivationUser(userID, code);
                    }
                }
            }
        }
    }
}
