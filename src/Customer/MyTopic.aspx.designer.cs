namespace ElroVia.Customer
{
    public partial class MyTopic
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;

        protected global::ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected global::System.Web.UI.WebControls.Repeater rptCommentList;
    }
}
