namespace Dalravik.Framework.Web
{
    /// <summary>
    /// Cookie names.
    /// </summary>
    public static class CookieName
    {
        public const string PromotionActionCookieName = "PromotionAction";
    }
}
