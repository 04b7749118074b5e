// Stand-in for tenpay.TenpayUtil of the Tenpay SDK (outside code).
// Written from its callers (src/Product/SubmitOrder.aspx.cs and the tenpay handlers here), not from the vendor SDK.
// tenpay.MD5Util is in src (tenpay/MD5Util.cs), which this assembly cannot see, so the MD5 here is its own.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace tenpay
{
    public static class TenpayUtil
    {
        private static readonly Random random = new Random();

        /// <summary>A string of length random digits.</summary>
        public static string BuildRandomStr(int length)
        {
            StringBuilder text = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    text.Append(random.Next(10));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Signature of the request and of the answer: the parameters except sign and empty values, in ascending
        /// (ordinal) name order as name=value&amp;, then key=KEY; MD5 over UTF-8, 32 uppercase hex characters.
        /// </summary>
        internal static string CreateSign(IDictionary<string, string> parameters, string key)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in new SortedDictionary<string, string>(parameters, StringComparer.Ordinal))
            {
                if (pair.Key != "sign" && !string.IsNullOrEmpty(pair.Value))
                {
                    text.Append(pair.Key).Append("=").Append(pair.Value).Append("&");
                }
            }
            text.Append("key=").Append(key);

            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
            }
            StringBuilder hex = new StringBuilder(32);
            foreach (byte b in hash)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }
    }
}
