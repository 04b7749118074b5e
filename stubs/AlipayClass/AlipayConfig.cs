// Stand-in for AlipayClass.AlipayConfig of the Alipay 3.x quick-login SDK (outside code).
// Written from its callers (src/Jointlogin/Alipay/Login.aspx.cs, AliReturn.aspx.cs), not from the vendor SDK.
// Merchant values and the return address come from appSettings.
using System.Configuration;

namespace AlipayClass
{
    public class AlipayConfig
    {
        public AlipayConfig()
        {
        }

        public string Partner
        {
            get { return ConfigurationManager.AppSettings["AlipayPartner"]; }
        }

        public string Key
        {
            get { return ConfigurationManager.AppSettings["AlipayKey"]; }
        }

        public string Return_url
        {
            get { return ConfigurationManager.AppSettings["AlipayLoginReturnUrl"]; }
        }

        public string Input_charset
        {
            get { return "utf-8"; }
        }

        public string Sign_type
        {
            get { return "MD5"; }
        }

        public string Transport
        {
            get { return "http"; }
        }
    }
}
