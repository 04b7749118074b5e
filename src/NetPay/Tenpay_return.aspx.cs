/*
 * Handles Tenpay's payment result for a member order. Page_Load sets the key on PayResponseHandler
 * and goes on only when isTenpaySign accepts the request. It then loads the order named by
 * sp_billno, converts total_fee, and marks the order paid when pay_result is "0" and the amount
 * covers PayAmount, calling doShow with the configured show URL plus the order id. Every other
 * outcome writes a failure message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.DB;
using Dalravik.DB.Entity;
using Dalravik.WebUI;
using Dalravik.Framework;

namespace ElroVia.NetPay
{
    public class Tenpay_return : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
       
        //商户订单就是会员订单
        private int _orderID =-1;
        private Order _currentOrder;
        

        //会员订单
        protected int OrderID
        {
            get
            {
                // -1 means not yet read. The first access parses orderId from the request and
                // leaves 0 when it is missing or unparsable, because TryParse writes 0 on failure;
                // later accesses return the cached value.
                if (_orderID == -1)
                {
                    if (!string.IsNullOrEmpty(Request["orderId"]))
                    {
                        int.TryParse(Request["orderId"].ToString().Trim(), out _orderID);
                    }
                    else
                    {
                        _orderID = 0;
                    }
                }
                return _orderID;
            }
        }

        public Order CurrentOrder
        {
            get { return _currentOrder; }
            set { _currentOrder = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //密钥
            string key = "YOUR_TENPAY_KEY";

            //创建支付应答对象
            tenpay.PayResponseHandler resHandler = new tenpay.PayResponseHandler(this.Context);
            resHandler.setKey(key);

            //判断签名
            if ( resHandler.isTenpaySign())
            {
                //通知id
                string notify_id = resHandler.getParameter("transaction_id");

                //会员订单号
                _orderID = int.Parse(resHandler.getParameter("sp_billno"));

                //金额,以分为单位
                
                OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                // _orderID was just assigned from sp_billno, so the getter returns it without
                // reading orderId; int.Parse throws when sp_billno is missing or non-numeric.
                CurrentOrder = orderModule.GetOrder(OrderID);

                // Example: 12345 becomes 123.45; decimal division keeps the cents exact for the
                // comparison with PayAmount.
                decimal total_fee = decimal.Parse(resHandler.getParameter("total_fee")) / 100;

                //支付结果
                string pay_result = resHandler.getParameter("pay_result");


                // Both conditions are needed: a success code with an amount below PayAmount also
                // ends in the failure message and leaves the payment status unchanged.
                if ("0".Equals(pay_result) && total_fee >= CurrentOrder.PayAmount)
                {
                    //更新订单支付状态
                    orderModule.UpdatePaymentStatus(OrderID, DateTime.Now);
                    //支付成功
                    resHandler.doShow(System.Configuration.ConfigurationManager.AppSettings["alipay_show_url"].ToString() + CurrentOrder.OrderID.ToString());
                }
                else
                {
                    Response.Write("支付失败");
                }

            }
            else
            {
                Response.Write("认证签名失败");
            }
            
        }
    }
}
