namespace ElroVia.Product
{
    public partial class DestineProduct
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefPersonalInfo;
    }
}
