using System.Web.UI;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Loads user controls outside any page, each into a page of its own.
    /// </summary>
    public static class TemplateBuilder
    {
        public static T LoadControl<T>(string virtualPath) where T : TemplateAscx
        {
            TemplatePage page = new TemplatePage();
            T control = (T)page.LoadControl(virtualPath);
            page.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Page holding one template; renders server controls without a server form.
        /// </summary>
        private class TemplatePage : Page
        {
            public override void VerifyRenderingInServerForm(Control control)
            {
            }
        }
    }
}
