using System;
using System.Linq;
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

        /// <summary>
        /// Whether a redirect to the url stays on this site: a path here, or an http(s) url of the request's host. Browsers drop control
        /// characters from a url and read a leading "//" or "/\" as another host (Mono resolves "/\host" to a path here), so those are not local.
        /// </summary>
        public static bool IsLocalUrl(string url)
        {
            HttpRequest request = HttpContext.Current.Request;
            Uri target;
            return !string.IsNullOrEmpty(url) && !url.Any(char.IsControl) && !url.TrimStart().StartsWith("//") && !url.TrimStart().StartsWith("/\\")
                && Uri.TryCreate(request.Url, url, out target) && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                && string.Equals(target.Host, request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
