namespace ElroVia.Product
{
    public partial class ShoppingCart
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefProductDetail;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefSaleFlow;

        protected global::ElroVia.ControlTemplate.ShopCart.ShopCartDetail ShopCartDetail1;
    }
}
