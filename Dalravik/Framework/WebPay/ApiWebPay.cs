using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway answering through NetPay/APIReturn.aspx (issue 7).
    /// </summary>
    public class ApiWebPay : IWebPay
    {
        public string GetRquest(int orderID, decimal payAmount)
        {
            throw new NotImplementedException();
        }

        public ArrayList DealWithReturn(HttpRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
