/*
 * Logs a member out: expires the member cookies and the GirlVote cookie, ends forms
 * authentication, then redirects to the site root.
 */
using System;
using System.Web;
using System.Web.Security;


namespace ElroVia
{
    /// <summary>
    /// LogOut 的摘要说明
    /// </summary>
    public class Logout : IHttpHandler
    {

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            ElroVia.WebService.MemberWebService.RemoveMemberCookies();

            HttpCookie cookie = HttpContext.Current.Request.Cookies["GirlVote"];
            // Dropping the cookie from the request hides it from the rest of this request, and
            // re-adding it to the response with yesterday's expiry makes the browser delete it.
            HttpContext.Current.Request.Cookies.Remove("GirlVote");
            if (cookie != null)
            {
                cookie.Expires = DateTime.Now.AddDays(-1.0d);
                HttpContext.Current.Response.Cookies.Add(cookie);
            }

            FormsAuthentication.SignOut();
            HttpContext.Current.Response.Redirect("~/");

        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
