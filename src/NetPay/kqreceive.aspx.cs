/*
 * Handles the 99bill payment callback. It loads the order named by the orderId request value, then
 * rebuilds the signing string from the returned fields plus the merchant key. It MD5-hashes that
 * string and compares the hash with signMsg. Only a matching signature, payResult 10 and an amount
 * that covers the order's PayAmount mark the order paid. Every path sets the public rtnOk flag and
 * rtnUrl, which is the kqreturn app setting followed by a msg value.
 */
namespace ElroVia.NetPay
{
    using System;
    using System.Configuration;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.WebUI;
    using HtmlResource = Dalravik.WebUI.WebControl.HtmlResource;

    public partial class kqreceive : System.Web.UI.Page
    {
        /// <summary>
        /// _orderID starts at -1 as an unread marker. The first read parses the trimmed orderId
        /// value, and TryParse leaves 0 when parsing fails. A missing orderId also gives 0. Later
        /// reads return the cached number.
        /// </summary>
        protected int OrderID
        {
            get
            {
                if (this._orderID == -1)
                {
                    if (!string.IsNullOrEmpty(Request["orderId"]))
                    {
                        int.TryParse(Request["orderId"].ToString().Trim(), out this._orderID);
                    }
                    else
                    {
                        this._orderID = 0;
                    }
                }
                return this._orderID;
            }
        }

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        private int _orderID = -1;
        public int rtnOk;
        public string rtnUrl;

        public Order CurrentOrder { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            OrderModule om = BizModule.CreateModule<OrderModule>();
            // The order is loaded before the signature is checked; CurrentOrder is used only in
            // the success branch.
            CurrentOrder = om.GetOrder(this.OrderID);

            //获取快钱传递过来的订单号
            string merchantAcctId = (Request["merchantAcctId"] ?? "").Trim();
            string key = "YOUR_99BILL_KEY";
            string version = (Request["version"] ?? "").Trim();
            string language = (Request["language"] ?? "").Trim();
            string signType = (Request["signType"] ?? "").Trim();
            string payType = (Request["payType"] ?? "").Trim();
            string bankId = (Request["bankId"] ?? "").Trim();
            string orderId = (Request["orderId"] ?? "").Trim();
            string orderTime = (Request["orderTime"] ?? "").Trim();
            string orderAmount = (Request["orderAmount"] ?? "").Trim();
            string dealId = (Request["dealId"] ?? "").Trim();
            string bankDealId = (Request["bankDealId"] ?? "").Trim();
            string dealTime = (Request["dealTime"] ?? "").Trim();
            string payAmount = (Request["payAmount"] ?? "").Trim();
            string fee = (Request["fee"] ?? "").Trim();
            string ext1 = (Request["ext1"] ?? "").Trim();
            string ext2 = (Request["ext2"] ?? "").Trim();
            string payResult = (Request["payResult"] ?? "").Trim();
            string errCode = (Request["errCode"] ?? "").Trim();
            string signMsg = (Request["signMsg"] ?? "").Trim();

            // password holds the plain signing string: non-empty fields joined as name=value pairs
            // with &, in the fixed order below, with key last. A different order or set of fields
            // gives a different MD5 and the comparison fails.
            string password = "";

            password = appendParam(password, "merchantAcctId", merchantAcctId);
            password = appendParam(password, "version", version);
            password = appendParam(password, "language", language);
            password = appendParam(password, "signType", signType);
            password = appendParam(password, "payType", payType);
            password = appendParam(password, "bankId", bankId);
            password = appendParam(password, "orderId", orderId);
            password = appendParam(password, "orderTime", orderTime);
            password = appendParam(password, "orderAmount", orderAmount);
            password = appendParam(password, "dealId", dealId);
            password = appendParam(password, "bankDealId", bankDealId);
            password = appendParam(password, "dealTime", dealTime);
            password = appendParam(password, "payAmount", payAmount);
            password = appendParam(password, "fee", fee);
            password = appendParam(password, "ext1", ext1);
            password = appendParam(password, "ext2", ext2);
            password = appendParam(password, "payResult", payResult);
            password = appendParam(password, "errCode", errCode);
            password = appendParam(password, "key", key);

            // Both sides are upper-cased before the comparison, so the hex case used in signMsg
            // does not matter.
            string pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
            //判断返回签名是否正确（true/false）
            if (signMsg.ToUpper() == pwd.ToUpper())
            {
                // Only payResult "10" counts as success; any other value, empty included, falls to
                // the default branch.
                switch (payResult)
                {
                    // orderAmount arrives in hundredths and is divided by 100 before the
                    // comparison. For example, 12345 becomes 123.45 and passes when the order's
                    // PayAmount is 123.45 or less.
                    case "10":
                        //此处做交易成功后的相关操作

                        //以下操作是为了防止恶意消息欺骗，订单金额等于系统记录的金额
                        if ((decimal.Parse(Request["orderAmount"].ToString().Trim()) / 100) >= this.CurrentOrder.PayAmount)
                        {
                            this.rtnOk = 1;//消息回传成功，就保存这个数据，防止交易成功消息不法传递
                            this.rtnUrl = ConfigurationManager.AppSettings["kqreturn"] + "?msg=sucess";
                            // The order is stamped paid with the server's current time only here,
                            // after both the signature and the amount have checked out.
                            om.UpdatePaymentStatus(this.OrderID, DateTime.Now);
                        }
                        else
                        {
                            // A valid signature with an amount below PayAmount leaves the order
                            // unpaid and reports msg=noeng.
                            this.rtnOk = 0;
                            this.rtnUrl = ConfigurationManager.AppSettings["kqreturn"] + "?msg=noeng";
                        }
                        break;
                    default:
                        //支付结果失败或者支付结果无法确定，此时不能判断消费者最终支付成功或是失败，快钱会在不同的时间发送消息
                        //第一时间发送的消息，就是支付结果失败或者支付结果无法确定的消息。
                        //如果消费者在实际操作中真的支付失败那么快钱也会发送一条消息告知商家真实的支付结果是失败的
                        //如果在实际操作中消费者最后是支付成功了，那么快钱也会在之后快钱会在不同的时间发送消息告知商家
                        //最终支付的时候是成功的，且在之前发的消息中传递的支付结果失败或者支付结果无法确定是错误的结果
                        this.rtnOk = 0;
                        this.rtnUrl = ConfigurationManager.AppSettings["kqreturn"] + "?msg=false";
                        break;
                }


            }
            else
            {
                // A signature mismatch gives the same failure result as an unsuccessful payResult
                // and never touches the order.
                this.rtnOk = 0;
                this.rtnUrl = ConfigurationManager.AppSettings["kqreturn"] + "?msg=false";
            }
        }


        /// <summary>
        /// Adds paramId=paramValue to returnStr, with &amp; in front unless returnStr is still
        /// empty; an empty paramValue leaves returnStr unchanged. For example, ("", "a", "1") gives
        /// "a=1", then ("a=1", "b", "") stays "a=1", and ("a=1", "c", "2") gives "a=1&amp;c=2".
        /// </summary>
        protected string appendParam(string returnStr, string paramId, string paramValue)
        {
            if (returnStr != "")
            {
                if (paramValue != "")
                {
                    returnStr += "&" + paramId + "=" + paramValue;
                }
            }
            else
            {
                if (paramValue != "")
                {
                    returnStr = paramId + "=" + paramValue;
                }
            }
            return returnStr;
        }
    }
}
