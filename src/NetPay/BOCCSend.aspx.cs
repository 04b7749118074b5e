/*
 * Builds the payment request for one order through the BOCC web-pay implementation. It loads the
 * order named by the id query value and has BOCC produce the request form for its id and pay
 * amount. The page markup then emits that form through PostForm.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using Dalravik.Framework.WebPay;

namespace ElroVia.NetPay
{
    public partial class BOCCSend : System.Web.UI.Page
    {
        private string _postForm = string.Empty;

        /// <summary>
        /// Read by the page markup; stays empty when no id was given.
        /// </summary>
        protected string PostForm
        {
            get { return _postForm; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                // With no order id there is nothing to pay, so the browser goes back to the site
                // root.
                Response.Redirect(Utility.AbsoluteWebRoot.ToString());
            }
            else
            {
                OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                // A non-numeric id makes Convert.ToInt32 throw, which ends in the application
                // error handler.
                Order order = orderModule.GetOrder(Convert.ToInt32(Request.QueryString["id"]));
                IWebPay webPay = new BOCC();
                //***界面postform是此次支付请求表单***
                _postForm = webPay.GetRquest(order.OrderID, order.PayAmount);
            }
        }
    }
}
