using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of China Construction Bank (payment type 15).
    /// </summary>
    public class CCB : IWebPay
    {
        private const string MerchantID = "YOUR_CCB_MERCHANT_ID";
        private const string Key = "YOUR_CCB_KEY";

        /// <summary>
        /// The form posting the merchant, the order, its amount in yuan and the currency to the gateway (appSetting CCBGatewayUrl), signed (MAC) with the merchant key.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            string amount = payAmount.ToString("F2");
            return WebPayUtil.PostForm(WebPayUtil.GatewayUrl("CCBGatewayUrl"), "MERCHANTID", MerchantID, "ORDERID", orderID.ToString(), "PAYMENT", amount,
                "CURCODE", "01", "MAC", WebPayUtil.Sign(MerchantID, orderID.ToString(), amount, "01", Key));
        }

        /// <summary>The bank's answers come to no page of the site.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
