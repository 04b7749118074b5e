using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of Shanghai Pudong Development Bank (group 7 of OrderPaymentType).
    /// </summary>
    public class SPDB : IWebPay
    {
        private const string MerchantID = "YOUR_SPDB_MERCHANT_ID";
        private const string Key = "YOUR_SPDB_KEY";

        /// <summary>
        /// The form posting the merchant, the order, its amount in yuan and the time to the gateway (appSetting SPDBGatewayUrl), signed with the merchant key.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            string amount = payAmount.ToString("F2");
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            return WebPayUtil.PostForm(WebPayUtil.GatewayUrl("SPDBGatewayUrl"), "MercCode", MerchantID, "TermSsn", orderID.ToString(), "TranAmt", amount,
                "MercDtTm", time, "Signature", WebPayUtil.Sign(MerchantID, orderID.ToString(), amount, time, Key));
        }

        /// <summary>The bank's answers come to no page of the site.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
