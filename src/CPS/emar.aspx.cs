/*
 * Handles an inbound partner link. It records the src partner in the CPS cookie and, when wi is
 * given, stores wi and cid in the CPSinfo cookie. It then hands the landing address to
 * CPSRedirect, or null when the decoded address fails IsLocalUrl. Any exception is caught and
 * ignored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using System.Data.SqlClient;
using Dalravik.Framework.BizModule;
using System.Web.SessionState;
using Dalravik.DB.Entity;

namespace ElroVia.CPS
{
    public partial class emar : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string partnerShortName = Request.QueryString["src"];
                string cid = Request.QueryString["cid"];
                string wi = Request.QueryString["wi"];
                //没有带url参数
                string landingPageUrl = null; 
                // The landing address is cut from the raw URL after the first "url=", so its own
                // query and ampersands survive: ...?src=a&url=/p?x=1&y=2 yields /p?x=1&y=2.
                if (Request.Url.OriginalString.IndexOf("url=") > -1)
                    landingPageUrl = Request.Url.OriginalString.Substring(Request.Url.OriginalString.IndexOf("url=") + 4);

                //创建cps伙伴业务对象
                CPSPartnerModule cpsPartnerModule = BizModule.CreateModule<CPSPartnerModule>();
                if (!String.IsNullOrEmpty(partnerShortName))
                {
                    //将此连接来源记录到有效的cookie中
                    cpsPartnerModule.WriteCPSCookie(partnerShortName, null, (int)CpsCookieType.Business);
                }

                if (!String.IsNullOrEmpty(wi))
                {
                    //接受二次推荐
                    HttpCookie cookie = HttpContext.Current.Request.Cookies["CPSinfo"];
                    // Reusing the incoming CPSinfo cookie keeps any values already in it when it
                    // is sent back with Subordinate and Activity set.
                    if (cookie == null)
                    {
                        cookie = new HttpCookie("CPSinfo");
                    }
                    cookie.Values["Subordinate"] = wi;
                    cookie.Values["Activity"] = cid;
                    HttpContext.Current.Response.Cookies.Add(cookie);
                }
                //进行跳转
                cpsPartnerModule.CPSRedirect(Dalravik.Framework.Web.Utility.IsLocalUrl(HttpUtility.UrlDecode(landingPageUrl)) ? landingPageUrl : null);
            }
            catch (Exception)
            {
            }
        }
    }
}
