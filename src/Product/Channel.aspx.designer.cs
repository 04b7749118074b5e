namespace ElroVia.Product
{
    public partial class Channel
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssProductList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsProductList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRequest;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsChannelAD;

        protected global::System.Web.UI.WebControls.Repeater rptCommendProduct;

        protected global::System.Web.UI.WebControls.Repeater rptCategoryCommend;
    }
}
