using System;
using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Payment gateway of Shanghai Pudong Development Bank (issue 7).
    /// </summary>
    public class SPDB : IWebPay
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
