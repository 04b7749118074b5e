// Stand-in for AlipayClass.AlipayNotify of the Alipay 3.x quick-login SDK (outside code).
// Written from its caller (src/Jointlogin/Alipay/AliReturn.aspx.cs), not from the vendor SDK.
// The notify_id check goes to the appSetting AlipayVerifyUrl (this machine), never to Alipay.
using System.Collections.Generic;

namespace AlipayClass
{
    public class AlipayNotify
    {
        private string _mysign;
        private string _responseTxt;

        public AlipayNotify(SortedDictionary<string, string> requestParams, string notifyID, string partner, string key, string inputCharset, string signType, string transport)
        {
            _responseTxt = AlipayFunction.Verify_notify(partner, notifyID);
            _mysign = AlipayFunction.Build_mysign(AlipayFunction.Para_filter(requestParams), key.Trim(), signType.ToUpper(), inputCharset.ToLower());
        }

        /// <summary>Signature computed here over the returned parameters.</summary>
        public string Mysign
        {
            get { return _mysign; }
        }

        /// <summary>Answer of the verification service: "true" when the notify_id is genuine.</summary>
        public string ResponseTxt
        {
            get { return _responseTxt; }
        }
    }
}
