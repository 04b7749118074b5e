namespace ElroVia.ListPage
{
    public partial class Links
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;

        protected global::System.Web.UI.WebControls.Repeater rptLinkImg;

        protected global::System.Web.UI.WebControls.Repeater rptLinks;
    }
}
