namespace ElroVia.VitualOrder
{
    public partial class affirmVirtualOrder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
