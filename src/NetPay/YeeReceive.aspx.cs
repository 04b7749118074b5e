/*
 * Handles the return from the Yeepay payment gateway. Page_Load passes the request to the Yeepay
 * IWebPay implementation and stores the outcome in fields exposed through read-only properties for
 * the page to display.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.Framework;
using Dalravik.Framework.WebPay;
using Dalravik.WebUI;
namespace ElroVia.NetPay
{
    public partial class YeepayReceive : System.Web.UI.Page
    {
        private string _orderId;
        /// <summary>
        /// 返回订单Id
        /// </summary>
        public string OrderId
        {
            get { return _orderId; }
        }

        private string _payAmount = "";
        /// <summary>
        /// 返回支付金额
        /// </summary>
        public string PayAmount
        {
            get { return _payAmount; }
        }

        public bool _payResult = false;

        /// <summary>
        /// 返回支付结果
        /// </summary>
        public bool PayResult
        {
            get { return _payResult; }
        }

        private string dealWithMessage;
        /// <summary>
        /// 返回处理信息
        /// </summary>
        public string DealWithMessage
        {
            get { return dealWithMessage; }
            set { dealWithMessage = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            IWebPay webPay = new Yeepay();

            ArrayList alResult = webPay.DealWithReturn(Request);

            // DealWithReturn reports success with "S" in slot 0, followed by the order ID in slot
            // 1 and the amount in slot 2. Any other slot 0 value is the failure message shown to
            // the user; on failure OrderId stays null and PayAmount stays empty.
            if (alResult[0].ToString()=="S")
            {
                DealWithMessage = "支付成功！";
                _payResult = true;
                _orderId = alResult[1].ToString();
                _payAmount = alResult[2].ToString();
            }
            else
            {
                _payResult=false;
                DealWithMessage = alResult[0].ToString();
            }
        }
    }
}
