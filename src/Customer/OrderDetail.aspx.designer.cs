namespace ElroVia.Customer
{
    public partial class OrderDetail
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsCustomer;

        protected global::ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected global::System.Web.UI.WebControls.Repeater rptProductList;
    }
}
