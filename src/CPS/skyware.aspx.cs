/*
 * Signs in a partner's user when uname and time arrive with a matching MD5 sign. It then registers
 * or signs up a local account named after uname, and writes a CPS cookie crediting the partner
 * with uname as the referring user. Finally it redirects to the url parameter if that is local;
 * every other path ends at the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB;
using Dalravik.DB.Entity;
using ElroVia.WebService;

namespace ElroVia.CPS
{
    public partial class skyware : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string uname = Request.QueryString["uname"]; //用户名
            string time = Request.QueryString["time"];  //时间
            string url = Request.QueryString["url"]; //推荐URL
            string sign = Request.QueryString["sign"]; //签名

            // HashPasswordForStoringInConfigFile returns uppercase hex and the comparison is
            // case-sensitive, so sign must be sent in uppercase.
            if (!string.IsNullOrEmpty(uname) && !string.IsNullOrEmpty(time))
            {
                //验证MD5签名  
                if (FormsAuthentication.HashPasswordForStoringInConfigFile(uname + "|" + time + "|SIGN_SECRET_PLACEHOLDER", "MD5") == sign)
                {
                    string cpsPartnerID = "530620";  //cpsPartnerID
                    UserInforModule _module = BizModule.CreateModule<Dalravik.Framework.BizModule.UserInforModule>();
                    MemberWebService webserv = new MemberWebService();
                    // Local accounts carry a fixed prefix plus the trimmed partner user name.
                    string userName =  "skyware_" + uname.Trim();
                    string pwd = "skyware";

                    // The fixed string and the untrimmed uname are passed to the lookup, and its
                    // result picks Register or Signup.
                    if (_module.ExistsJointUser(pwd, uname))
                    {
                        webserv.Register(userName, userName, userName);
                    }
                    else
                    {
                        webserv.Signup(userName, userName);
                    }

                    CPSPartnerModule partnerModule = BizModule.CreateModule<CPSPartnerModule>();
                    partnerModule.WriteCPSCookie(cpsPartnerID, uname, (int)CpsCookieType.Business);
                    // Response.Redirect(string) ends the response, so after a local redirect the
                    // line below is not reached.
                    if (!string.IsNullOrEmpty(url) && Dalravik.Framework.Web.Utility.IsLocalUrl(Server.UrlDecode(url)))
                        Response.Redirect(Server.UrlDecode(url));
                }
            }
            // Reached when parameters are missing, the signature fails or no local url was given.
            Response.Redirect("~/");
        }
    }
}
