namespace ElroVia.NetPay
{
    public partial class Alipay_Notify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
