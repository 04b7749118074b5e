/*
 * Entry point for one affiliate network. It always writes a CPS cookie for a fixed partner with no
 * referring user, and adds tracking IDs to the CPSinfo cookie when they are all present. It then
 * hands the redirect to CPSPartnerModule, with the url parameter only if it is local.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.WebUI;
using Dalravik.DB;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

namespace ElroVia.CPS
{
    public partial class linktech : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The partner ID is fixed, so query parameters cannot change which partner is
                // credited.
                string cpsPartner = "521807";  //联加cpsPartnerID
                string puserID = "0";            //没有推荐人，设置为0
                string aid = Request.QueryString["a_id"];       //效果跟踪－>广告位置生成中的a_id
                string mid = Request.QueryString["m_id"];       //效果跟踪－>广告位置生成中的m_id
                string cid = Request.QueryString["c_id"];       //效果跟踪－>广告位置生成中的c_id
                string lid = Request.QueryString["l_id"];       //效果跟踪－>广告位置生成中的l_id
                string l_type1 = Request.QueryString["l_type1"];    //效果跟踪－>广告位置生成中的l_type1
                int rd;
                int.TryParse(Request.QueryString["rd"], out rd);
                string url = null;
                // Takes the raw text after the first "url=", including any later parameters.
                if (Request.Url.OriginalString.IndexOf("url=") > -1)
                    url = Request.Url.OriginalString.Substring(Request.Url.OriginalString.IndexOf("url=") + 4);
                CPSPartnerModule _module = BizModule.CreateModule<CPSPartnerModule>();
                _module.WriteCPSCookie(cpsPartner, puserID, (int)CpsCookieType.Business);

                // a_id is not checked here, so a missing a_id leaves an empty first field in the
                // stored value.
                if (!string.IsNullOrEmpty(mid) && !string.IsNullOrEmpty(cid) && !string.IsNullOrEmpty(lid) && !string.IsNullOrEmpty(l_type1))
                {
                    // Starting from the incoming cookie keeps its other values when it is written
                    // back.
                    HttpCookie cookie = System.Web.HttpContext.Current.Request.Cookies["CPSinfo"];
                    if (cookie == null)
                    {
                        cookie = new HttpCookie("CPSinfo");
                    }
                    // For a_id=9, c_id=3, l_id=4 and l_type1=t the value is "9|3|4|t|".
                    cookie.Values["Ex3"] = aid + "|" + cid + "|" + lid + "|" + l_type1 + "|";
                    System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
                }

                // The local check runs on the url decoded twice, while the redirect target is
                // decoded once.
                _module.CPSRedirect(Dalravik.Framework.Web.Utility.IsLocalUrl(HttpUtility.UrlDecode(Server.UrlDecode(url))) ? Server.UrlDecode(url) : null);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
