/*
 * Handles a partner referral link. When recom_partner is given, it stores the partner and
 * referring user in a CPS cookie, then lets CPSPartnerModule redirect, passing the url parameter
 * only if it is local.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB;
using Dalravik.DB.Entity;

namespace ElroVia.CPS
{
    public partial class CPSCommon : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string partnerID = Request.QueryString["recom_partner"];
                string puserID = Request.QueryString["puserID"];
                string url = null;
                // Everything after the first "url=" in the raw request is taken undecoded, so
                // "?recom_partner=7&url=/a.aspx?x=1&y=2" yields "/a.aspx?x=1&y=2".
                if (Request.Url.OriginalString.IndexOf("url=") > -1)
                    url = Request.Url.OriginalString.Substring(Request.Url.OriginalString.IndexOf("url=") + 4);
                CPSPartnerModule partnerModule = BizModule.CreateModule<CPSPartnerModule>();
                // "0" stands for no referring user.
                if (string.IsNullOrEmpty(puserID))
                    puserID = "0";
                if (!string.IsNullOrEmpty(partnerID))
                {
                    partnerModule.WriteCPSCookie(partnerID, puserID, (int)CpsCookieType.Business);
                }
                // The decoded copy is what gets checked, but the raw text is what gets passed on.
                // A missing or non-local url becomes null.
                partnerModule.CPSRedirect(Dalravik.Framework.Web.Utility.IsLocalUrl(HttpUtility.UrlDecode(url)) ? url : null);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
