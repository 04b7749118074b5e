namespace ElroVia.Product
{
    public partial class Category
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;

        protected global::Dalravik.WebUI.WebControl.HtmlResource cssProductList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsProductList;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRequest;

        protected global::System.Web.UI.WebControls.Repeater rptCategoryList;

        protected global::System.Web.UI.WebControls.Repeater rptCommendProduct;

        protected global::System.Web.UI.WebControls.Repeater rptBrandList;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl topPagePanel;

        protected global::System.Web.UI.WebControls.Repeater rptCategoryProductList;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagePanel;
    }
}
