namespace ElroVia.Product
{
    public partial class RechargeConfirmOrder
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefProductDetail;
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefSaleFlow;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource2;
        protected global::System.Web.UI.WebControls.Repeater rptPaymentType;
    }
}
