namespace ElroVia.Customer
{
    public partial class ChangePassword
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefChangepassword;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;
        protected global::ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;
    }
}
