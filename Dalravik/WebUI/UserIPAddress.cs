using System;
using System.Web;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Address of the visitor of the current request.
    /// </summary>
    public class UserIPAddress
    {
        /// <summary>
        /// Physical path of the QQWry IP database.
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// First address of X-Forwarded-For, else the address of the connection.
        /// </summary>
        public string GetIP()
        {
            HttpRequest request = HttpContext.Current.Request;
            string forwardedFor = request.Headers["X-Forwarded-For"];
            if (!string.IsNullOrEmpty(forwardedFor))
            {
                return forwardedFor.Split(',')[0].Trim();
            }
            return request.UserHostAddress;
        }

        /// <summary>
        /// Location of the visitor's address in the QQWry database at DataPath (issue 6).
        /// </summary>
        public string IPLocation()
        {
            throw new NotImplementedException();
        }
    }
}
