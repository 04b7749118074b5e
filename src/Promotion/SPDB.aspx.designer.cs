namespace ElroVia.Promotion
{
    public partial class SPDB
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden CookieName;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden PageId;
    }
}
