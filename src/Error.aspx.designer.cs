namespace ElroVia
{
    public partial class Error
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefNoticeCss;
        protected global::System.Web.UI.WebControls.PlaceHolder phGenError;
        protected global::System.Web.UI.WebControls.PlaceHolder phBeanError;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
