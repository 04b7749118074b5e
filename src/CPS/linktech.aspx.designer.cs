namespace ElroVia.CPS
{
    public partial class linktech
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
