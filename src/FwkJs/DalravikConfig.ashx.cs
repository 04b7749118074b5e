/*
 * Writes a JavaScript snippet that registers the site's Root, WebService and Images base paths
 * with the client-side ElroVia.Fwk.Site instance. Each path is an absolute virtual path ending in
 * a slash.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace ElroVia.FwkJs
{
    public class DalravikConfig : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/x-javascript";
            StringBuilder list = new StringBuilder();
            //添加路径
            list.AppendFormat("ElroVia.Fwk.Site.instance.registerSitePath('Root', '{0}');\r\n", VirtualPathUtility.AppendTrailingSlash(VirtualPathUtility.ToAbsolute("~/")));
            // ToAbsolute returns "~/WebService" without a trailing slash, so one is appended; an
            // application at /shop yields "/shop/WebService/".
            list.AppendFormat("ElroVia.Fwk.Site.instance.registerSitePath('WebService', '{0}');\r\n", VirtualPathUtility.ToAbsolute("~/WebService") + "/");
            list.AppendFormat("ElroVia.Fwk.Site.instance.registerSitePath('Images', '{0}');\r\n", VirtualPathUtility.ToAbsolute("~/Images") + "/");
            context.Response.Write(list.ToString());
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
