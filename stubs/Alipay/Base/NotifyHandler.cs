// Stand-in for NotifyHandler of the Alipay gateway sample (outside code).
// Written from its caller (src/NetPay/Alipay_Notify.aspx.cs), not from the vendor SDK; static as called there.
// The merchant key and partner come from appSettings (AlipayKey, AlipayPartner: the values of src/Alipay/Gateway/Config.cs);
// the notify_id check goes to the appSetting AlipayVerifyUrl (this machine), never to Alipay.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace Alipay.Base
{
    public static class NotifyHandler
    {
        /// <summary>True when the verification service answers "true" for this notify_id.</summary>
        public static bool VerificationNotifyID(string notifyID)
        {
            return AlipayClass.AlipayFunction.Verify_notify(ConfigurationManager.AppSettings["AlipayPartner"], notifyID) == "true";
        }

        /// <summary>MD5 signature of the posted fields, computed like Alipay.Gateway.Alipay.GetSign.</summary>
        public static string GetMD5Sign(NameValueCollection form)
        {
            Dictionary<string, string> para = new Dictionary<string, string>();
            foreach (string name in form.AllKeys)
            {
                if (name != null)
                {
                    para[name] = form[name];
                }
            }
            return Alipay.Gateway.Alipay.GetSign(para, ConfigurationManager.AppSettings["AlipayKey"]);
        }
    }
}
