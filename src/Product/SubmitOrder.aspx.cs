/*
 * Shows an order's payment step and hands the buyer to the chosen gateway. Page_Load loads the
 * order from the id query value and looks up its payment type. For 99bill it points the form at
 * the gateway and computes the signature on every request. The other payment groups act only on
 * postback: they redirect to a bank send page, write a self-submitting Alipay form, or redirect to
 * a Tenpay URL. The helpers share the order through CurrentOrder.
 */
namespace ElroVia.Product
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Alipay.Gateway;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.Framework.Web;
    using Dalravik.WebUI.WebControl;

    public class SubmitOrder : Page
    {
        /// <summary>
        /// _orderID starts at -1 as an unread marker. The first read parses the id query value,
        /// giving 0 when it is absent or parsing fails, and later reads return the cached value.
        /// </summary>
        protected int OrderID
        {
            get
            {
                if (this._orderID == -1)
                {
                    if (!string.IsNullOrEmpty(base.Request.QueryString["id"]))
                    {
                        int.TryParse(base.Request.QueryString["id"], out this._orderID);
                    }
                    else
                    {
                        this._orderID = 0;
                    }
                }
                return this._orderID;
            }
        }

        protected HtmlResource cssRefProductDetail;
        protected HtmlResource cssRefSaleFlow;
        private int _orderID = -1;
        /// <summary>
        /// Page_Load chooses these and SetKQValue reads them, so they have to be set before it
        /// runs.
        /// </summary>
        public string kqpayType;
        public string bankid;

        public string PayTime
        {
            get
            {
                return this._payTime;
            }
            set
            {
                this._payTime = value;
            }
        }

        /// <summary>
        /// Defaults to "48"; Page_Load overwrites it on each request from CheckOrderPromotion.
        /// </summary>
        private string _payTime = "48";
        /// <summary>
        /// Upper-case MD5 of the 99bill signing string, filled by SetKQValue.
        /// </summary>
        public string signMsg;
        public OrderPaymentType opt;

        public Dalravik.DB.Entity.Order CurrentOrder { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            var orderModule = BizModule.CreateModule<OrderModule>();
            this.CurrentOrder = orderModule.GetOrder(this.OrderID);
            // opt comes from the order's PaymentType; when it is null, none of the payment
            // branches below run.
            opt = orderModule.GetPaymentTypeInfo(this.CurrentOrder.PaymentType);
            // The promotion check picks one of two display strings for PayTime.
            PayTime = orderModule.CheckOrderPromotion(this.OrderID) ? "半" : "48";

            // The first two checks use the payment type id and the rest use the payment group. The
            // type-16 check stands alone, while the group chain hangs off the CCB check, so the
            // chain is reached whenever that check is false, including every first load.
            if (opt != null)
            {
                //工商银行
                if (this.Page.IsPostBack && opt.OrderPaymentTypeID == 16)
                {
                    // Response.Redirect ends the request, so nothing after it runs on this path.
                    Response.Redirect("~/netpay/icbcsend.aspx?id=" + this.CurrentOrder.OrderID);
                    Response.End();
                }
                if (this.Page.IsPostBack && opt.OrderPaymentTypeID == (int)PayMentTypes.ChinaCCB)
                {
                    Response.Redirect("~/netpay/CCBSend.aspx?id=" + this.CurrentOrder.OrderID.ToString());
                    Response.End();
                }

                // 快钱
                else if (opt.OrderPaymentGroup == 3)
                {
                    // Runs on every request, not only on postback: the page form is pointed at the
                    // 99bill gateway and opened in a new window.
                    Form.Action = "https://www.99bill.com/gateway/recvMerchantInfoAction.htm";
                    Form.Target = "_blank";
                    // A Bankcode of "-" selects payType 12 with no bank; any other code selects
                    // payType 10 and passes the code as bankId.
                    if (opt.Bankcode == "-")
                    {
                        this.kqpayType = "12";
                        this.bankid = "";
                    }
                    else
                    {
                        this.kqpayType = "10";
                        this.bankid = opt.Bankcode;
                    }
                    // Called only after kqpayType and bankid are set, because it signs them.
                    this.SetKQValue();
                }
                // 支付宝
                else if (opt.OrderPaymentGroup == 2)
                {
                    if (this.Page.IsPostBack)
                    {
                        // The order id serves as the trade number and also goes into the subject
                        // and body text and the end of the show URL. The amount is PayAmount with
                        // two decimals, and the URLs come from app settings.
                        this.AlipayPost(this.CurrentOrder.OrderID.ToString(), "优选网上超市(www.shop.example)订单" + this.CurrentOrder.OrderID.ToString(), "优选网上超市(www.shop.example)订单" + this.CurrentOrder.OrderID.ToString(), this.CurrentOrder.PayAmount.ToString("F2"), ConfigurationManager.AppSettings["alipay_show_url"] + this.CurrentOrder.OrderID.ToString(), ConfigurationManager.AppSettings["alipay_return_url"], ConfigurationManager.AppSettings["alipay_notify_url"]);
                    }
                }
                // 财付通
                else if (opt.OrderPaymentGroup == 5)
                {
                    if (this.Page.IsPostBack)
                    {
                        this.Tenpay();
                    }
                }
                else if (opt.OrderPaymentGroup == 6)//招商
                {
                    if (this.Page.IsPostBack)
                    {
                        Response.Redirect("~/NetPay/CMBCSend.aspx?id=" + this.CurrentOrder.OrderID);
                        Response.End();
                    }
                }
                else if (opt.OrderPaymentGroup == 7)//浦发
                {
                    if (this.Page.IsPostBack)
                    {
                        Response.Redirect("~/NetPay/SPDBSend.aspx?id=" + this.CurrentOrder.OrderID);
                        Response.End();
                    }
                }
                else if (opt.OrderPaymentGroup == 8)//易宝
                {
                    if (this.Page.IsPostBack)
                    {
                        Response.Redirect("~/NetPay/YeepaySend.aspx?id=" + this.CurrentOrder.OrderID);
                        Response.End();
                    }
                }
                else if (opt.OrderPaymentGroup == 9)//中行
                {
                    if (this.Page.IsPostBack)
                    {
                        Response.Redirect("~/NetPay/BOCCSend.aspx?id=" + this.CurrentOrder.OrderID);
                        Response.End();
                    }
                }
            }
        }
        /// <summary>
        /// Adds paramId=paramValue, with &amp; in front unless returnStr is still empty, and skips
        /// empty values. Of the fields below, pageUrl, productDesc, ext1, ext2 and pid are
        /// therefore never in the signed string.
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
        /// <summary>
        /// Builds the 99bill signing string from fixed merchant values, the signed-in member's name
        /// and email, and the current order, then stores its upper-case MD5 in signMsg.
        /// </summary>
        protected void SetKQValue()
        {
            string merchantAcctId = "YOUR_99BILL_MERCHANT_ACCOUNT_ID";
            string inputCharset = "1";
            string pageUrl = "";
            string bgUrl = ConfigurationManager.AppSettings["kqreceive"];
            string version = "v2.0";
            string language = "1";
            string signType = "1";
            string payerName = MemberTicket.Current.UserName;
            string payerContactType = "1";
            string payerContact = MemberTicket.Current.Email;
            string orderId = this.CurrentOrder.OrderID.ToString();
            // The amount is sent in hundredths with no decimals, so PayAmount 123.45 becomes
            // "12345"; F0 rounds any finer fraction.
            string orderAmount = (this.CurrentOrder.PayAmount * 100).ToString("F0");
            // The order time is 14 digits, from the four-digit year down to seconds.
            string orderTime = this.CurrentOrder.OrderTime.ToString("yyyyMMddHHmmss");
            string productName = "优选网上超市(www.shop.example)订单" + this.CurrentOrder.OrderID.ToString();
            string productNum = "1";
            string productId = this.CurrentOrder.OrderID.ToString();
            string payType = kqpayType;
            string bankId = bankid;
            string key = "YOUR_99BILL_KEY";
            // Fields are appended in this exact order with key last; changing the order or a value
            // changes the MD5.
            string signStr = "";
            signStr = appendParam(signStr, "inputCharset", inputCharset);
            signStr = appendParam(signStr, "pageUrl", pageUrl);
            signStr = appendParam(signStr, "bgUrl", bgUrl);
            signStr = appendParam(signStr, "version", version);
            signStr = appendParam(signStr, "language", language);
            signStr = appendParam(signStr, "signType", signType);
            signStr = appendParam(signStr, "merchantAcctId", merchantAcctId);
            signStr = appendParam(signStr, "payerName", payerName);
            signStr = appendParam(signStr, "payerContactType", payerContactType);
            signStr = appendParam(signStr, "payerContact", payerContact);
            signStr = appendParam(signStr, "orderId", orderId);
            signStr = appendParam(signStr, "orderAmount", orderAmount);
            signStr = appendParam(signStr, "orderTime", orderTime);
            signStr = appendParam(signStr, "productName", productName);
            signStr = appendParam(signStr, "productNum", productNum);
            signStr = appendParam(signStr, "productId", productId);
            signStr = appendParam(signStr, "productDesc", "");
            signStr = appendParam(signStr, "ext1", "");
            signStr = appendParam(signStr, "ext2", "");
            signStr = appendParam(signStr, "payType", payType);
            signStr = appendParam(signStr, "bankId", bankId);
            signStr = appendParam(signStr, "redoFlag", "0");
            signStr = appendParam(signStr, "pid", "");
            signStr = appendParam(signStr, "key", key);
            signMsg = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(signStr, "MD5").ToUpper();

        }

        /// <summary>
        /// Signs the parameter set with Alipay.GetSign and the configured key. It then writes a
        /// self-submitting HTML form that posts the same fields plus sign and sign_type to the
        /// Alipay gateway, so the browser moves on to Alipay once the response loads.
        /// </summary>
        protected void AlipayPost(string out_trade_no, string subject, string body, string total_fee, string show_url, string return_url, string notify_url)
        {

            Dictionary<string, string> sParaTemp = new Dictionary<string, string>();
            sParaTemp.Add("service", "create_direct_pay_by_user");
            sParaTemp.Add("partner", Config.Partner);
            sParaTemp.Add("_input_charset", Alipay._Input_Charset);
            sParaTemp.Add("seller_email", Config.Seller_Email);
            sParaTemp.Add("out_trade_no", out_trade_no);
            sParaTemp.Add("subject", subject);
            sParaTemp.Add("body", body);
            sParaTemp.Add("total_fee", total_fee);
            sParaTemp.Add("payment_type", "1");
            sParaTemp.Add("show_url", show_url);
            sParaTemp.Add("return_url", return_url);
            sParaTemp.Add("notify_url", notify_url);
            // The session token, when present, goes into the signed set and later into the form,
            // so both carry the same fields.
            if (this.Session[SessionName.AlipayTokenName] != null)
                sParaTemp.Add("token", this.Session[SessionName.AlipayTokenName].ToString());

            string mySign = Alipay.GetSign(sParaTemp, Config.Key);

            // _input_charset travels in the action's query string rather than as a hidden field;
            // sign_type is posted but is not part of the signed dictionary.
            Response.Write("<form name='alipaysubmit' method='post' action='https://www.alipay.com/cooperate/gateway.do?_input_charset=" + Alipay._Input_Charset + "'>");
            Response.Write("<input type='hidden' name='service' value=create_direct_pay_by_user>");
            Response.Write("<input type='hidden' name='partner' value=" + Config.Partner + ">");
            Response.Write("<input type='hidden' name='sign_type' value=" + Alipay.Sign_Type + ">");
            Response.Write("<input type='hidden' name='out_trade_no' value=" + out_trade_no + ">");
            Response.Write("<input type='hidden' name='subject' value=" + subject + ">");
            Response.Write("<input type='hidden' name='body' value=" + body + ">");
            Response.Write("<input type='hidden' name='total_fee' value=" + total_fee + ">");
            Response.Write("<input type='hidden' name='show_url' value=" + show_url + ">");
            Response.Write("<input type='hidden' name='seller_email' value=" + Config.Seller_Email + ">");
            Response.Write("<input type='hidden' name='return_url' value=" + return_url + ">");
            Response.Write("<input type='hidden' name='notify_url' value=" + notify_url + ">");
            Response.Write("<input type='hidden' name='payment_type' value=1>");
            Response.Write("<input type='hidden' name='sign' value=" + mySign + ">");
            if (this.Session[SessionName.AlipayTokenName] != null)
                Response.Write("<input type='hidden' name='token' value=" + this.Session[SessionName.AlipayTokenName] + ">");
            Response.Write("</form>");
            // The inline script submits the form as soon as the browser reaches it.
            Response.Write("<script>");
            Response.Write("document.alipaysubmit.submit()");
            Response.Write("</script>");
        }

        /// <summary>
        /// Builds a Tenpay payment request for the current order and redirects the browser to the
        /// URL the handler produces.
        /// </summary>
        protected void Tenpay()
        {
            string bargainor_id = "YOUR_TENPAY_BARGAINOR_ID";//商户号
            string key = "YOUR_TENPAY_KEY";//商家密钥

            string spbill_create_date = System.DateTime.Now.ToString("yyyyMMdd");
            string spbill_create_time = System.DateTime.Now.ToString("HHmmss") + tenpay.TenpayUtil.BuildRandomStr(4);
            // Pads the order id to 10 digits, so 4321 becomes 0000004321.
            string sp_billno = String.Format("{0:0000000000}", this.CurrentOrder.OrderID);
            // The transaction id is the merchant id, then yyyyMMdd, then HHmmss followed by 4
            // random characters.
            string transaction_id = bargainor_id + spbill_create_date + spbill_create_time;

            string return_url = ConfigurationManager.AppSettings["tenpay_return_url"];

            tenpay.PayRequestHandler reqHandler = new tenpay.PayRequestHandler(this.Context);
            reqHandler.setKey(key);
            reqHandler.init();
            reqHandler.setParameter("bargainor_id", bargainor_id);                  //商户号
            reqHandler.setParameter("sp_billno", sp_billno);//商户订单号
            reqHandler.setParameter("transaction_id", transaction_id);              //财付通交易单号
            reqHandler.setParameter("return_url", return_url);                      //显示支付结果页面,*替换成payReturnUrl.aspx所在路径
            reqHandler.setParameter("desc", "优选网上超市订单");                      //商品名称
            reqHandler.setParameter("cs", "utf-8");                                 //交易过程中买卖双方的传递参数的编码方式

            //订单总金额，以分为单位
            reqHandler.setParameter("total_fee", (this.CurrentOrder.PayAmount * 100).ToString("F0"));
            reqHandler.setParameter("spbill_create_ip", HttpContext.Current.Request.UserHostAddress);

            //获取请求带参数的URL
            string requestUrl = reqHandler.getRequestURL();

            Response.Redirect(requestUrl);

        }

        private void GenerateCMBC()
        {
        }
    }
}
