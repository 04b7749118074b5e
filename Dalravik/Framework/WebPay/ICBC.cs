using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Dalravik.Framework.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of Industrial and Commercial Bank of China (payment type 16; its answer comes to NetPay/icbcreturn.aspx).
    /// </summary>
    public class ICBC : IWebPay
    {
        private const string MerchantID = "YOUR_ICBC_MERCHANT_ID";
        private const string MerchantAccount = "YOUR_ICBC_MERCHANT_ACCOUNT";
        private const string Key = "YOUR_ICBC_KEY";
        private const string InterfaceName = "ICBC_PERBANK_B2C";
        private const string InterfaceVersion = "1.0.0.11";

        /// <summary>
        /// The form posting the B2C request to the gateway (appSetting ICBCGatewayUrl): tranData is the base64 of the order's XML (its id,
        /// its amount in fen, the merchant and its account, the address of the answer), merSignMsg signs it with the merchant key.
        /// </summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            XElement request = new XElement("B2CReq", new XElement("interfaceName", InterfaceName), new XElement("interfaceVersion", InterfaceVersion),
                new XElement("orderInfo", new XElement("orderDate", DateTime.Now.ToString("yyyyMMddHHmmss")), new XElement("curType", "001"),
                    new XElement("merID", MerchantID), new XElement("subOrderInfoList", new XElement("subOrderInfo", new XElement("orderid", orderID),
                        new XElement("amount", (Math.Round(payAmount, 2) * 100).ToString("F0")), new XElement("installmentTimes", 1),
                        new XElement("merAcct", MerchantAccount)))),
                new XElement("message", new XElement("merURL", Utility.AbsoluteWebRoot + "NetPay/icbcreturn.aspx")));
            string tranData = Convert.ToBase64String(Encoding.UTF8.GetBytes(request.ToString(SaveOptions.DisableFormatting)));
            return WebPayUtil.PostForm(WebPayUtil.GatewayUrl("ICBCGatewayUrl"), "interfaceName", InterfaceName, "interfaceVersion", InterfaceVersion,
                "tranData", tranData, "merSignMsg", WebPayUtil.Sign(InterfaceName, InterfaceVersion, tranData, Key));
        }

        /// <summary>Whether the bank's answer notifyData (the base64 of its XML) is signed by signMsg, as the request is by merSignMsg.</summary>
        public static bool VerifyAnswer(string notifyData, string signMsg)
        {
            return WebPayUtil.Sign(notifyData, Key) == signMsg;
        }

        /// <summary>NetPay/icbcreturn.aspx reads the bank's answer itself.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
