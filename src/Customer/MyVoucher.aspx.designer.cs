namespace ElroVia.Customer
{
    public partial class MyVoucher
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;

        protected global::ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;
    }
}
