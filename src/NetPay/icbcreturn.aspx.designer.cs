namespace ElroVia.NetPay
{
    public partial class icbcreturn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
