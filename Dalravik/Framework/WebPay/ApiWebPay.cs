using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway answering through NetPay/APIReturn.aspx: orderID, amount (yuan), status ("1" paid) and sign, the MD5 of
    /// orderID|amount|status|key in uppercase hex.
    /// </summary>
    public class ApiWebPay : IWebPay
    {
        private const string Key = "YOUR_API_KEY";

        /// <summary>Requests to this gateway are made by no page of the site.</summary>
        public string GetRquest(int orderID, decimal payAmount)
        {
            throw new NotImplementedException();
        }

        /// <summary>When the sign is right and the status is paid, the order is marked paid if the amount covers it.</summary>
        public ArrayList DealWithReturn(HttpRequest request)
        {
            if (request["sign"] != WebPayUtil.Sign(request["orderID"], request["amount"], request["status"], Key))
            {
                return new ArrayList { "签名验证失败！" };
            }
            return request["status"] == "1" ? WebPayUtil.Paid(request["orderID"], request["amount"]) : new ArrayList { "支付失败！" };
        }
    }
}
