// Stand-in for AlipayClass.AlipayFunction of the Alipay 3.x quick-login SDK (outside code).
// Written from its callers (src/AlipayClass/AlipayService.cs and the Alipay stand-ins here), not from the vendor SDK.
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace AlipayClass
{
    public static class AlipayFunction
    {
        /// <summary>
        /// MD5 signature: the pairs joined as key=value with &amp; in their order, the security key appended,
        /// MD5 over the bytes in input_charset, 32 lowercase hex characters.
        /// </summary>
        public static string Build_mysign(Dictionary<string, string> sPara, string key, string sign_type, string input_charset)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in sPara)
            {
                if (text.Length > 0)
                {
                    text.Append("&");
                }
                text.Append(pair.Key).Append("=").Append(pair.Value);
            }
            text.Append(key);

            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.GetEncoding(input_charset).GetBytes(text.ToString()));
            }
            StringBuilder hex = new StringBuilder(32);
            foreach (byte b in hash)
            {
                hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }

        /// <summary>
        /// key=UrlEncode(value) in order, each pair followed by "&amp;" (the last one too).
        /// </summary>
        public static string Create_linkstring_urlencode(Dictionary<string, string> sPara)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in sPara)
            {
                text.Append(pair.Key).Append("=").Append(HttpUtility.UrlEncode(pair.Value)).Append("&");
            }
            return text.ToString();
        }

        /// <summary>
        /// Drops empty values and the keys sign / sign_type, keeping the order of the sorted input.
        /// </summary>
        public static Dictionary<string, string> Para_filter(SortedDictionary<string, string> sParaTemp)
        {
            Dictionary<string, string> sPara = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in sParaTemp)
            {
                if (pair.Key.ToLower() != "sign" && pair.Key.ToLower() != "sign_type" && !string.IsNullOrEmpty(pair.Value))
                {
                    sPara.Add(pair.Key, pair.Value);
                }
            }
            return sPara;
        }

        /// <summary>
        /// Asks the notify verification service (appSetting AlipayVerifyUrl, a local stand-in, never Alipay)
        /// whether notify_id is genuine; answers its text ("true" when verified), "false" when it can't be reached.
        /// </summary>
        internal static string Verify_notify(string partner, string notifyID)
        {
            string url = ConfigurationManager.AppSettings["AlipayVerifyUrl"]
                + "service=notify_verify&partner=" + HttpUtility.UrlEncode(partner)
                + "&notify_id=" + HttpUtility.UrlEncode(notifyID);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url).Trim();
                }
            }
            catch (WebException)
            {
                return "false";
            }
        }
    }
}
