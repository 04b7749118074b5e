namespace ElroVia.ListPage
{
    public partial class BrandList
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;

        protected global::System.Web.UI.WebControls.Repeater rptLetterList;

        protected global::System.Web.UI.WebControls.Repeater rptBrandLeftList;

        protected global::System.Web.UI.WebControls.Repeater rptBrandRightList;
    }
}
