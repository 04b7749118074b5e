using System;
using System.Web;

namespace Dalravik.Framework.Web
{
    public static class Utility
    {
        /// <summary>
        /// Absolute url of the site root of the current request, e.g. http://127.0.0.1:8080/.
        /// </summary>
        public static Uri AbsoluteWebRoot
        {
            get
            {
                HttpRequest request = HttpContext.Current.Request;
                return new Uri(request.Url, VirtualPathUtility.AppendTrailingSlash(request.ApplicationPath));
            }
        }
    }
}
