namespace ElroVia
{
    public partial class Register
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefValid;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;

        protected global::SuperAuthenticationCode.ServerControl.AuthenticationCode AuthenticationCode1;
    }
}
