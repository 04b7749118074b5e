namespace ElroVia.girl
{
    public partial class List
    {
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;
        protected global::Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected global::System.Web.UI.WebControls.Repeater rptList;
        protected global::System.Web.UI.WebControls.Repeater rptListAll;
        protected RightListContent RightListContent1;
    }
}
