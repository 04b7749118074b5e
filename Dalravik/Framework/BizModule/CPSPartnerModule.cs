using System;
using System.Web;
using Dalravik.DB.Access;
using Dalravik.WebUI;

namespace Dalravik.Framework.BizModule
{
    public class CPSPartnerModule : BizModule
    {
        public void WriteCPSCookie(string partnerID, string puserID, int cookieType)
        {
            // The partner by its id or short name; a cookie of type 1 may also name a member who invites (?recom_user).
            object id = DbHelper.Scalar("SELECT PartnerID FROM CPSPartner WHERE CAST(PartnerID AS CHAR) = @p0 OR ShortName = @p0", partnerID);
            if (id == null && cookieType == 1)
            {
                id = DbHelper.Scalar("SELECT UserID FROM UserInfo WHERE CAST(UserID AS CHAR) = @p0", partnerID);
            }
            if (id == null)
            {
                return;
            }
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = new HttpCookie("CPSinfo");
            cookie.Values["PartnerID"] = id.ToString();
            // Values that may hold & or = are URL-encoded; the request's cookie gives them back decoded.
            cookie.Values["SourceUserID"] = HttpUtility.UrlEncode(puserID ?? string.Empty);
            cookie.Values["SourceIP"] = new UserIPAddress().GetIP();
            cookie.Values["SourceURL"] = HttpUtility.UrlEncode(context.Request.UrlReferrer == null ? context.Request.Url.AbsoluteUri : context.Request.UrlReferrer.AbsoluteUri);
            cookie.Values["Type"] = cookieType.ToString();
            cookie.Values["VisitDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            cookie.Expires = DateTime.Now.AddDays(30);
            context.Response.Cookies.Add(cookie);
            // As ASP.NET does (Mono does not), the request shows the new cookie, which the landing pages add their values to.
            context.Request.Cookies.Set(cookie);
        }

        public void CPSRedirect(string url)
        {
            // The landing page's target (it may come URL-encoded), else the site's home page.
            HttpContext.Current.Response.Redirect(string.IsNullOrEmpty(url) ? "~/" : HttpUtility.UrlDecode(url));
        }

        public void InsertCPSOrders(int orderID, string puserID)
        {
            // An order of a visitor who came through a partner (the CPSinfo cookie) is recorded for the partner.
            HttpCookie cookie = HttpContext.Current.Request.Cookies["CPSinfo"];
            if (cookie != null && !string.IsNullOrEmpty(cookie.Values["PartnerID"]))
            {
                DbHelper.Execute("INSERT INTO CPSOrders (OrderID, PartnerID, PUserID, OrderTime) VALUES (@p0, @p1, @p2, NOW())",
                    orderID, cookie.Values["PartnerID"], string.IsNullOrEmpty(puserID) ? cookie.Values["SourceUserID"] ?? string.Empty : puserID);
            }
        }
    }
}
