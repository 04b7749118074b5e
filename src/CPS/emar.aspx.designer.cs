namespace ElroVia.CPS
{
    public partial class emar
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
