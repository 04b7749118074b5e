namespace ElroVia.ListPage
{
    public partial class NewsList
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssNewsList;

        protected global::System.Web.UI.WebControls.Repeater rptNewsList;

        protected global::System.Web.UI.WebControls.Repeater rptInformation;
    }
}
