using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of China Minsheng Bank (group 6 of OrderPaymentType).
    /// </summary>
    public class CMBC : IWebPay
    {
        private const string MerchantID = "YOUR_CMBC_MERCHANT_ID";
        private const string Key = "YOUR_CMBC_KEY";

        /// <summary>
        /// The gateway url (appSetting CMBCGatewayUrl) with the merchant, the order, its amount in yuan and the date, signed with the merchant key.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            string amount = payAmount.ToString("F2");
            string date = DateTime.Now.ToString("yyyyMMdd");
            return WebPayUtil.GatewayUrl("CMBCGatewayUrl") + "?merchantId=" + MerchantID + "&orderNo=" + orderID + "&amount=" + amount + "&orderDate=" + date
                + "&sign=" + WebPayUtil.Sign(MerchantID, orderID.ToString(), amount, date, Key);
        }

        /// <summary>The bank's answers come to no page of the site.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
