/*
 * Records a referral from an incoming link and then sends the visitor on. Page_Load reads the
 * channel and user from the query string and writes a business-type CPS cookie through
 * CPSPartnerModule when a channel is given. It then calls CPSRedirect with a target taken from the
 * raw URL, which IsSiteUrl must accept first or the target becomes null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;

namespace ElroVia.CPS
{
    public class _1fanli : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string channelId = Request.QueryString["channelId"];
                string puserId = Request.QueryString["u_id"];
                string redirectUrl = null;

                
                // The target is everything after the first "url=" in the raw request, so its own
                // query survives: for ?channelId=5&url=/p?id=1 it is /p?id=1.
                if (Request.Url.OriginalString.IndexOf("url=") > -1)
                    redirectUrl = Request.Url.OriginalString.Substring(Request.Url.OriginalString.IndexOf("url=") + 4);

                if (redirectUrl != null && !IsSiteUrl(redirectUrl))
                    redirectUrl = null;

                
                CPSPartnerModule cpsPartnerModule = BizModule.CreateModule<CPSPartnerModule>();

                // Without u_id the user defaults to "6"; CPSRedirect runs whether or not a cookie
                // was written.
                if (string.IsNullOrEmpty(puserId)) puserId = "6";
                if (!string.IsNullOrEmpty(channelId))
                {
                    cpsPartnerModule.WriteCPSCookie(channelId, puserId, (int)CpsCookieType.Business);
                }
                cpsPartnerModule.CPSRedirect(redirectUrl);
            }
            catch (Exception ex)
            { 
                           
            }
        }

        /// <summary>
        /// Decodes once, then accepts relative paths unless they begin with //, /\ or \, and
        /// absolute http or https URLs whose host matches this request's host, ignoring case.
        /// </summary>
        private bool IsSiteUrl(string url)
        {
            string target = HttpUtility.UrlDecode(url).Trim();
            Uri uri;
            if (!Uri.TryCreate(target, UriKind.RelativeOrAbsolute, out uri)) return false;
            // Mono reads "/path" as an absolute file URI where .NET reads it as relative.
            if (!uri.IsAbsoluteUri || target.StartsWith("/"))
                return !target.StartsWith("//") && !target.StartsWith("/\\") && !target.StartsWith("\\");
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
