using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Dalravik.WebUI.WebControl
{
    /// <summary>
    /// Reference to a script or style sheet of the site: renders a link element for a .css file, a script element
    /// for any other file, and nothing when the file does not exist in the site.
    /// </summary>
    public class HtmlResource : Control
    {
        /// <summary>
        /// App-relative path of the file, e.g. ~/Scripts/x.js or ~/Styles/x.css.
        /// </summary>
        public string Src { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!File.Exists(HttpContext.Current.Server.MapPath(Src)))
            {
                return;
            }

            string url = ResolveUrl(Src);
            if (Src.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
            {
                writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", url);
            }
            else
            {
                writer.Write("<script type=\"text/javascript\" src=\"{0}\"></script>", url);
            }
        }
    }
}
