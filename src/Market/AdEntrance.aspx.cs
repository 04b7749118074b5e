/*
 * Entry point for promotion links. When the from parameter is present, it records the visit and
 * sends the visitor on; otherwise it redirects straight to the home site. For a tagged visit it
 * stores actionm in a one-day cookie when given, writes the CPS cookie and puts from into the
 * session. It logs the referrer or current URL together with the target and client IP, then
 * follows rurl only when IsSiteUrl accepts it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;
using Dalravik.Framework.WebPay;
using System.Xml.XPath;
using Dalravik.WebUI;

namespace ElroVia.Market
{
    public class AdEntrance : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["from"]))
            {
                // 推广Cookie写入
                CPSPartnerModule cpsModule = BizModule.CreateModule<CPSPartnerModule>();
                if (!string.IsNullOrEmpty(Request.QueryString["actionm"]))
                {
                    HttpCookie cookie = new HttpCookie(CookieName.PromotionActionCookieName);
                    cookie.Value = HttpUtility.UrlEncode(Request.QueryString["actionm"]);
                    cookie.Expires = System.DateTime.Now.AddDays(1);
                    Response.AppendCookie(cookie);
                }

                // Passes the fixed first argument, the from value and 1 to the partner module,
                // which decides the cookie details.
                cpsModule.WriteCPSCookie("666888", Request.QueryString["from"], 1);

                // 代言Session写入
                Session[SessionName.AdvertSessionName] = Request.QueryString["from"];
                // Without a Referer header, the page's own URL is logged as the source.
                string from = Request.UrlReferrer == null ? Request.Url.AbsoluteUri : Request.UrlReferrer.AbsoluteUri;
                string to = Request.QueryString["from"];
                UserIPAddress ip = new UserIPAddress();
                AdvertService.RecordAdvert(to, from, ip.GetIP());
                

                // An empty or off-site rurl sends the visitor to the home site instead.
                if (string.IsNullOrEmpty(Request.QueryString["rurl"]) || !IsSiteUrl(Request.QueryString["rurl"]))
                    Response.Redirect("http://www.dalravik.com");
                else
                    Response.Redirect(Request.QueryString["rurl"]);
            }
            else
            {
                Response.Redirect("http://www.dalravik.com");
            }
        }

        /// <summary>
        /// Resolves url against the request URL, so relative paths count as on-site. It then
        /// accepts only http or https targets whose host matches the request host or the home site
        /// host, ignoring case. Input that cannot be parsed returns false. For example, "/p/1"
        /// resolves to the request host and passes.
        /// </summary>
        private bool IsSiteUrl(string url)
        {
            Uri target;
            if (!Uri.TryCreate(Request.Url, url, out target))
                return false;

            if (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps)
                return false;

            return string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)
                || string.Equals(target.Host, new Uri("http://www.dalravik.com").Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
