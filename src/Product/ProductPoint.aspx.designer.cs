namespace ElroVia.Product
{
    public partial class ProductPoint
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsCustomer;
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssRefMyPoint;
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssCategory;
        protected global::Dalravik.WebUI.WebControl.HtmlResource cssProductList;
        protected global::System.Web.UI.WebControls.HiddenField hidPageSize;
        protected global::System.Web.UI.WebControls.Panel PanelY;
        protected global::System.Web.UI.WebControls.Panel PanelN;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl topPagePanel;
        protected global::System.Web.UI.WebControls.Repeater rptProductPoint;
    }
}
