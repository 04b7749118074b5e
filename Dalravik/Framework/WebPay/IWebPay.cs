using System.Collections;
using System.Web;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// A bank payment gateway.
    /// </summary>
    public interface IWebPay
    {
        /// <summary>
        /// Payment request of the order: the gateway url to redirect to, or the HTML of the form posting to it.
        /// </summary>
        string GetRquest(int orderID, decimal payAmount);

        /// <summary>
        /// Handles the gateway's answer: [0] "S" on success else the error message, [1] order id, [2] amount.
        /// </summary>
        ArrayList DealWithReturn(HttpRequest request);
    }
}
