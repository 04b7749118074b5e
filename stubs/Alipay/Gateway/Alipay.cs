// Stand-in for the static helper Alipay of the Alipay gateway sample (outside code).
// Written from its caller (src/Product/SubmitOrder.aspx.cs), not from the vendor SDK.
// Namespace Alipay.Gateway also holds src/Alipay/Gateway/Config.cs.
using System;
using System.Collections.Generic;

namespace Alipay.Gateway
{
    public static class Alipay
    {
        public static string _Input_Charset
        {
            get { return "utf-8"; }
        }

        public static string Sign_Type
        {
            get { return "MD5"; }
        }

        /// <summary>
        /// MD5 signature of the parameters: sign, sign_type and empty values left out, the rest in ascending
        /// (ordinal) key order as key=value joined by &amp;, the key appended; 32 lowercase hex characters.
        /// </summary>
        public static string GetSign(Dictionary<string, string> para, string key)
        {
            SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(para, StringComparer.Ordinal);
            return AlipayClass.AlipayFunction.Build_mysign(AlipayClass.AlipayFunction.Para_filter(sorted), key, Sign_Type, _Input_Charset);
        }
    }
}
