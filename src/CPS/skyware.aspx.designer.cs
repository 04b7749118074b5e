namespace ElroVia.CPS
{
    public partial class skyware
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
