/*
 * Sends the browser to an external payment request. With no id in the query string it redirects to
 * the web root. Otherwise it loads that order and redirects to the address the payment class
 * returns for the order's OrderID and PayAmount.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.Framework.WebPay;
using Dalravik.Framework.BizModule;
using Dalravik.Framework;
using Dalravik.Framework.Web;

namespace ElroVia.NetPay
{
    public partial class YeepaySend : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(Request.QueryString["id"]))
            { Response.Redirect(Utility.AbsoluteWebRoot.ToString()); }
            else
            {
                //调用易宝支付发送请求
                OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                var order=orderModule.GetOrder(System.Convert.ToInt32(Request.QueryString["id"]));
                IWebPay webPay = new Yeepay();
                Response.Redirect(webPay.GetRquest(order.OrderID, order.PayAmount));
            }
        }
    }
}
