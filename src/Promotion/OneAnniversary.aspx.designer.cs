namespace ElroVia.Promotion
{
    public partial class OneAnniversary
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;

        protected global::System.Web.UI.WebControls.Repeater rptOneYuan;

        protected global::System.Web.UI.WebControls.Repeater rptEightYuan;

        protected global::System.Web.UI.WebControls.Repeater rptEighteenYuan;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsProductDetail;

        protected global::Dalravik.WebUI.WebControl.HtmlResource jsAdd;
    }
}
