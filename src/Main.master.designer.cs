namespace ElroVia
{
    public partial class Main
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefJquery;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefMsAjax;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefJqueryUI;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefDalravik;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefDalravikConfig;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefShopCart;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsRefGroupCode;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::ElroVia.ControlTemplate.ShopCart.TopShopCart TopShopCart1;

        protected global::System.Web.UI.WebControls.Repeater rptFoodMenu;

        protected global::System.Web.UI.WebControls.Repeater rptNursing;

        protected global::System.Web.UI.WebControls.Repeater rptLive;

        protected global::System.Web.UI.WebControls.Repeater rptMother;

        protected global::System.Web.UI.WebControls.Repeater rptSupplies;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentFooter;

        protected global::Dalravik.WebUI.WebControl.HtmlResource GA;
    }
}
