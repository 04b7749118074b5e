namespace ElroVia.ArticlePage
{
    public partial class Promotions
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssNewsList;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource2;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource3;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsProductDetail;
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsAdd;
        protected global::System.Web.UI.WebControls.Repeater rptPromotion;
    }
}
