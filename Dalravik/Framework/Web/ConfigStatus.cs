using Dalravik.DB.Access;

namespace Dalravik.Framework.Web
{
    /// <summary>
    /// A stored setting of table Config, chosen by ConfigClass and ConfigName.
    /// </summary>
    public static class ConfigStatus
    {
        public static string ConfigClass { get; set; }

        public static string ConfigName { get; set; }

        /// <summary>
        /// ConfigValue of the setting; null when there is none.
        /// </summary>
        public static string GetValue()
        {
            object value = DbHelper.Scalar("SELECT ConfigValue FROM `Config` WHERE ConfigClass = @p0 AND ConfigName = @p1", ConfigClass, ConfigName);
            return value == null ? null : value.ToString();
        }
    }
}
