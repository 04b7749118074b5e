namespace ElroVia.GroupBuy
{
    public partial class tuangou_API
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
