using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of Bank of China (group 9 of OrderPaymentType).
    /// </summary>
    public class BOCC : IWebPay
    {
        private const string MerchantID = "YOUR_BOC_MERCHANT_ID";
        private const string Key = "YOUR_BOC_KEY";

        /// <summary>
        /// The form posting the merchant, the order, the currency, its amount in yuan and the time to the gateway (appSetting BOCCGatewayUrl), signed with the merchant key.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            string amount = payAmount.ToString("F2");
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            return WebPayUtil.PostForm(WebPayUtil.GatewayUrl("BOCCGatewayUrl"), "merchantNo", MerchantID, "orderNo", orderID.ToString(), "curCode", "001",
                "orderAmount", amount, "orderTime", time, "signData", WebPayUtil.Sign(MerchantID, orderID.ToString(), "001", amount, time, Key));
        }

        /// <summary>The bank's answers come to no page of the site.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
