using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Dalravik.WebUI
{
    /// <summary>
    /// User control that takes its data through ControlParamter and can be rendered to a string.
    /// </summary>
    public class TemplateAscx : UserControl
    {
        private readonly IDictionary<string, object> controlParamter = new Dictionary<string, object>();

        public IDictionary<string, object> ControlParamter
        {
            get { return controlParamter; }
        }

        /// <summary>
        /// Runs the page holding this control (see TemplateBuilder.LoadControl) and returns the HTML it renders.
        /// </summary>
        public string RenderToHtml()
        {
            using (StringWriter writer = new StringWriter())
            {
                HttpContext.Current.Server.Execute(Page, writer, false);
                return writer.ToString();
            }
        }
    }
}
