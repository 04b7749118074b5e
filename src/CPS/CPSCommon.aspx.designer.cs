namespace ElroVia.CPS
{
    public partial class CPSCommon
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
