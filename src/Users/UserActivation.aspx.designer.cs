namespace ElroVia.Users
{
    public partial class UserActivation
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefCommendRegister;

        protected global::Dalravik.WebUI.WebControl.HtmlResource getPassword;
    }
}
