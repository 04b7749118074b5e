namespace ElroVia.NetPay
{
    public partial class YeepayReceive
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefProductDetail;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefSaleFlow;
    }
}
