/*
 * Holds the session key names shared by the code that stores and reads per-visitor values;
 * ValidateCode stores its sum answer under ValiCalResultSessionName.
 */
namespace Dalravik.Framework.Web
{
    /// <summary>
    /// Session keys.
    /// </summary>
    public static class SessionName
    {
        public const string AdvertSessionName = "AdvertSession";
        public const string AlipayTokenName = "AlipayToken";
        public const string SecKillSeesionName = "SecKillSession";
        public const string ValiCalResultSessionName = "ValiCalResult";
        public const string ValiCalResultOKSessionName = "ValiCalResultOK";
    }
}
