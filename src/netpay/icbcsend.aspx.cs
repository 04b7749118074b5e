/*
 * Looks up the order named by the query value id and sets PostForm to ICBC's self-submitting form
 * carrying the signed, base64-encoded order XML; without an id, the visitor is redirected to the
 * site root.
 */
using System;
using System.Web.UI;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using Dalravik.Framework.WebPay;

namespace ElroVia.NetPay
{
    /// <summary>
    /// ~/netpay/icbcsend.aspx?id=orderID (Product/SubmitOrder.aspx sends payment type 16 here): the auto-posting form of the bank's request.
    /// </summary>
    public partial class icbcsend : Page
    {
        private string _postForm = string.Empty;

        protected string PostForm
        {
            get { return _postForm; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                Response.Redirect(Utility.AbsoluteWebRoot.ToString());
            }
            else
            {
                OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                // The stored order supplies the id and amount; ICBC converts the amount to fen,
                // e.g. 12.50 yuan to 1250.
                Order order = orderModule.GetOrder(Convert.ToInt32(Request.QueryString["id"]));
                IWebPay webPay = new ICBC();
                _postForm = webPay.GetRquest(order.OrderID, order.PayAmount);
            }
        }
    }
}
