/*
 * Hands the whole request to ApiWebPay.DealWithReturn and writes the first element of its result
 * as plain text. Buffered content is cleared first, so only that value is sent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.WebPay;

namespace ElroVia.NetPay
{
    public class APIReturn : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IWebPay webPay = new ApiWebPay();
            Response.ClearContent();
            Response.ContentType = "text/plain";
            Response.Write(webPay.DealWithReturn(Request)[0]);
        }
    }
}
