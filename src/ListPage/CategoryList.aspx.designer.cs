namespace ElroVia.ListPage
{
    public partial class CategoryList
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;

        protected global::System.Web.UI.WebControls.Repeater rptLeftList;

        protected global::System.Web.UI.WebControls.Repeater rptRightList;
    }
}
