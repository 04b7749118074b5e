using System.Collections;
using System.Text;
using System.Web;
using Dalravik.Framework.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway YeePay (group 8 of OrderPaymentType; its answer comes to NetPay/YeeReceive.aspx).
    /// </summary>
    public class Yeepay : IWebPay
    {
        private const string MerchantID = "YOUR_YEEPAY_MERCHANT_ID";
        private const string Key = "YOUR_YEEPAY_KEY";

        private static readonly string[] ReturnFields = { "p1_MerId", "r0_Cmd", "r1_Code", "r2_TrxId", "r3_Amt", "r4_Cur", "r5_Pid", "r6_Order", "r7_Uid", "r8_MP", "r9_BType" };

        /// <summary>
        /// The gateway url (appSetting YeepayGatewayUrl) of the purchase of the order for its amount in yuan, answered to NetPay/YeeReceive.aspx;
        /// hmac is the HMAC-MD5 with the merchant key over the values in their order.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            string[] fields = { "p0_Cmd", "Buy", "p1_MerId", MerchantID, "p2_Order", orderID.ToString(), "p3_Amt", payAmount.ToString("F2"), "p4_Cur", "CNY",
                "p8_Url", Utility.AbsoluteWebRoot + "NetPay/YeeReceive.aspx", "pr_NeedResponse", "1" };
            StringBuilder url = new StringBuilder(WebPayUtil.GatewayUrl("YeepayGatewayUrl") + "?");
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < fields.Length; i += 2)
            {
                url.Append(fields[i]).Append("=").Append(HttpUtility.UrlEncode(fields[i + 1])).Append("&");
                values.Append(fields[i + 1]);
            }
            return url.Append("hmac=").Append(WebPayUtil.HmacMd5(Key, values.ToString())).ToString();
        }

        /// <summary>
        /// The gateway's answer (to the browser or the server): when its hmac over the answer's values is right and r1_Code is 1 (paid),
        /// the order r6_Order is marked paid if r3_Amt covers it.
        /// </summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            StringBuilder values = new StringBuilder();
            foreach (string name in ReturnFields)
            {
                values.Append(request[name]);
            }
            if (request["hmac"] != WebPayUtil.HmacMd5(Key, values.ToString()))
            {
                return new ArrayList { "签名验证失败！" };
            }
            return request["r1_Code"] == "1" ? WebPayUtil.Paid(request["r6_Order"], request["r3_Amt"]) : new ArrayList { "支付失败！" };
        }
    }
}
