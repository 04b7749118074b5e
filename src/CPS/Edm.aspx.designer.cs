namespace ElroVia.CPS
{
    public partial class Edm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
