/*
 * Checks each online payment path in two halves. First, the pay button on SubmitOrder.aspx, or a
 * bank's send page, must produce a gateway request carrying the order number, the amount in that
 * gateway's unit and a signature the test recomputes. Second, each callback page must mark the
 * order paid only for a valid signature, the full amount and a success status. NewOrder builds
 * orders through the cart and order services. RefusesThenMarksPaid drives a callback through its
 * refusals and then the good answer, reading PaymentStatus and PaymentTime in between. Inputs
 * reads fields from a URL's query or from a page's input tags, so redirect and form-post gateways
 * are checked the same way. The class belongs to a named xUnit collection, so it does not run in
 * parallel with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>Online payment: the gateways' signed requests (Product/SubmitOrder.aspx, NetPay/*Send.aspx) and their callbacks.</summary>
    [Collection("Alipay verification on port + 3000")]
    public class PaymentTests
    {
        /// <summary>A signed-in new member with an order of one carton of milk and its express fee, paid by that payment type.</summary>
        private static Site Shopper(int paymentType, out int orderID)
        {
            // The caller owns the returned Site and must dispose it, as each test does with using.
            Site site = new Site();
            site.SignInNewMember();
            orderID = NewOrder(site, paymentType);
            return site;
        }

        private static int NewOrder(Site site, int paymentType)
        {
            // Adding one unit of product 103 to the cart answers with a redirect.
            Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add&id=103&num=1").StatusCode);
            string view = (string)site.Call("OrderWebService", "CreateAddress", new { title = "家", realName = "张三", areaID = 30101, address = "中山路1号",
                telephone = "", cellphone = "13800000000", zipCode = "100000", email = "" });
            // The new address's id is read from data-address-id in the returned view. The order
            // then uses no balance, no code and no invoice.
            return (int)site.Call("OrderWebService", "CreateOrder", new { paymentType = paymentType, userAddress = int.Parse(Regex.Match(view, "data-address-id=\"(\\d+)\"").Groups[1].Value),
                deliverID = 2, requestTime = "任何时间", requestContent = "", useBalance = 0, code = "", useInvoice = false, invoiceType = 2, invoiceTitle = "" });
        }

        private static decimal PayAmount(int orderID)
        {
            return (decimal)DbHelper.Scalar("SELECT PayAmount FROM Orders WHERE OrderID = @p0", orderID);
        }

        /// <summary>"1|1" when the order is paid with a payment time, "0|0" while unpaid.</summary>
        private static string Paid(int orderID)
        {
            return string.Join("|", DbHelper.GetRow("SELECT PaymentStatus, PaymentTime IS NOT NULL FROM Orders WHERE OrderID = @p0", orderID).ItemArray);
        }

        /// <summary>The shopper's click on the pay button of Product/SubmitOrder.aspx.</summary>
        private static HttpResponseMessage PostBack(Site site, int orderID)
        {
            string path = "Product/SubmitOrder.aspx?id=" + orderID;
            // Posts back only the fields whose names start with __, taken from the page's inputs,
            // as the pay button's postback.
            return site.Post(path, Inputs(site.Get(path)).Where(f => f.Key.StartsWith("__")).ToDictionary(f => f.Key, f => f.Value));
        }

        /// <summary>The fields of a request: the query of a url, or the page's inputs by name.</summary>
        private static Dictionary<string, string> Inputs(string urlOrHtml)
        {
            // A string starting with http is treated as a URL: its query seeds the result and the
            // input scan runs over an empty string. Anything else is treated as HTML, and only its
            // inputs count.
            NameValueCollection query = urlOrHtml.StartsWith("http") ? HttpUtility.ParseQueryString(new Uri(urlOrHtml).Query) : new NameValueCollection();
            // The pattern needs name before value in the tag. The value is either double-quoted
            // (group 2) or bare up to a space or > (group 3). Only one of the two groups matches,
            // so concatenating them gives the value, which is then HTML-decoded.
            foreach (Match input in Regex.Matches(urlOrHtml.StartsWith("http") ? "" : urlOrHtml, "<input[^>]*? name=['\"]?([^'\" >]+)['\"]?[^>]*? value=(?:\"([^\"]*)\"|([^ >]*))"))
            {
                query[input.Groups[1].Value] = HttpUtility.HtmlDecode(input.Groups[2].Value + input.Groups[3].Value);
            }
            // A later input with the same name overwrites an earlier one, so each name ends up
            // with one value.
            return query.AllKeys.ToDictionary(name => name, name => query[name]);
        }

        /// <summary>The redirect's target (absolute), else the answer's text.</summary>
        private static string Answer(HttpResponseMessage response)
        {
            // A 302 Location may be relative, so it is resolved against the site's base URL before
            // comparison.
            return response.StatusCode == HttpStatusCode.Found ? new Uri(new Uri(Site.Url), response.Headers.Location).ToString() : response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The fields of the names (split at spaces) and values, in order.</summary>
        private static Dictionary<string, string> Fields(string names, params string[] values)
        {
            // Names and values pair by position. Extra values are ignored, too few values throw
            // out of range, and a repeated name throws in ToDictionary.
            return names.Split(' ').Select((name, i) => new { name, value = values[i] }).ToDictionary(f => f.name, f => f.value);
        }

        private static string Query(IDictionary<string, string> fields)
        {
            // Only the values are URL-encoded, not the keys, and pairs follow the dictionary's
            // order.
            return string.Join("&", fields.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value)));
        }

        /// <summary>MD5 (or HMAC-MD5 with the key) over UTF-8 of the text, uppercase hex.</summary>
        private static string Md5(string text, string key = null)
        {
            using (HashAlgorithm hash = key == null ? (HashAlgorithm)MD5.Create() : new HMACMD5(Encoding.UTF8.GetBytes(key)))
            {
                // X2 gives uppercase hex, and callers lower-case the result where a gateway's sign
                // is lowercase.
                return string.Concat(hash.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        /// <summary>The fields, "sign" added: Alipay's MD5 (lowercase) over the pairs and the merchant key.</summary>
        private static Dictionary<string, string> AlipaySigned(Dictionary<string, string> fields)
        {
            fields["sign"] = Site.AlipaySign(fields, "YOUR_SECURITY_KEY");
            return fields;
        }

        [Fact]
        public void NinetyNineBillSignsTheFormAndAcceptsOnlyASignedFullPayment()
        {
            using (Site site = new Site())
            {
                site.SignInNewMember();
                int orderID = 0;
                // 12 is 99bill's own payment (bank code "-"), 20 a bank through 99bill
                foreach (int type in new[] { 12, 20 })
                {
                    orderID = NewOrder(site, type);
                    string html = site.Get("Product/SubmitOrder.aspx?id=" + orderID);
                    Dictionary<string, string> form = Inputs(html);

                    Assert.Matches("<form[^>]* action=\"https://www.99bill.com/gateway/recvMerchantInfoAction.htm\"", html);
                    // orderAmount is in fen, so 25.50 becomes 2550. Type 12 sends payType 12 with
                    // an empty bankId, while type 20 sends payType 10 with bank ABC.
                    Assert.Equal(orderID + "|" + (PayAmount(orderID) * 100).ToString("F0") + "|" + (type == 12 ? "12|" : "10|ABC"),
                        form["orderId"] + "|" + form["orderAmount"] + "|" + form["payType"] + "|" + form["bankId"]);
                    // The signed string takes the fields in this fixed order, drops the empty
                    // ones, joins name=value pairs with & and appends the key. Its uppercase MD5
                    // must equal signMsg.
                    string signed = string.Join("&", "inputCharset pageUrl bgUrl version language signType merchantAcctId payerName payerContactType payerContact orderId orderAmount orderTime productName productNum productId productDesc ext1 ext2 payType bankId redoFlag pid"
                        .Split(' ').Where(name => form[name] != "").Select(name => name + "=" + form[name])) + "&key=YOUR_99BILL_KEY";
                    Assert.Equal(Md5(signed), form["signMsg"]);
                }

                // 99bill's answer to NetPay/kqreceive.aspx
                RefusesThenMarksPaid(orderID, true, "10", "11", (spoil, amount, result) =>
                {
                    // Only merchantAcctId and dealId-like fields are fixed here, while amount and
                    // payResult vary per step. Both orderAmount and payAmount carry the amount
                    // under test.
                    Dictionary<string, string> fields = Fields("merchantAcctId version language signType payType bankId orderId orderTime orderAmount dealId bankDealId dealTime payAmount fee ext1 ext2 payResult errCode",
                        "YOUR_99BILL_MERCHANT_ACCOUNT_ID", "v2.0", "1", "1", "10", "ABC", orderID.ToString(), "20240101120000", amount, "d1", "", "20240101120500", amount, "0", "", "", result, "");
                    // A non-empty spoil appended to the correct signature makes it wrong, which is
                    // how the bad-sign step is produced.
                    fields["signMsg"] = Md5(string.Join("&", fields.Where(f => f.Value != "").Select(f => f.Key + "=" + f.Value)) + "&key=YOUR_99BILL_KEY") + spoil;
                    // The callback answers with a result digit and a redirect URL whose msg names
                    // the outcome. Both are captured as "digit msg".
                    string reply = "<result>(\\d)</result><redirecturl>http://127.0.0.1:8080/NetPay/kqreturn.aspx\\?msg=(\\w+)</redirecturl>";
                    // the optional fields left empty are not sent at all
                    return Regex.Match(Answer(site.Post("NetPay/kqreceive.aspx", fields.Where(f => f.Value != "").ToDictionary(f => f.Key, f => f.Value))), reply).Result("$1 $2");
                }, "0 false", "0 noeng", "0 false", "1 sucess");
                // In order, the four replies are for a bad signature, a short amount, a failed
                // payResult and success, with the msg values spelled as the page returns them. The
                // return page then shows success for that msg.
                Assert.Contains("<h2>支付成功！</h2>", site.Get("NetPay/kqreturn.aspx?msg=sucess"));
            }
        }

        [Fact]
        public void AlipaySignsTheFormWithTheTokenAndAcceptsOnlyAVerifiedSignedFullPayment()
        {
            using (Site site = new Site())
            using (new AlipayVerification("login1", "n1"))
            {
                // a returning Alipay user: the joint login keeps Alipay's token in the session
                int userID = site.SignInNewMember();
                // A user id of 2088 followed by up to 12 digits from the clock ties this member to
                // a joint-login row for this run.
                string uid = "2088" + DateTime.Now.Ticks % 1000000000000;
                DbHelper.Execute("INSERT INTO JointUser (Customer, JointUserID, UserID) VALUES ('Alipay', @p0, @p1)", uid, userID);
                // The joint-login return is signed like any Alipay answer with the notify id
                // login1, which is passed to AlipayVerification above. The test expects it to
                // redirect to the home address and keep the token for the later form.
                Dictionary<string, string> login = AlipaySigned(Fields("is_success notify_id token user_id real_name email sign_type", "T", "login1", "tk" + uid, uid, "ali" + uid.Substring(8), "a@example.com", "MD5"));
                Assert.Equal("http://www.dalravik.com/", Answer(site.Send(HttpMethod.Get, "Jointlogin/Alipay/AliReturn.aspx?" + Query(login))));
                int orderID = NewOrder(site, 11);

                string html = Answer(PostBack(site, orderID));
                // Only the text up to </form> is scanned, so inputs after the form are not taken.
                Dictionary<string, string> form = Inputs(html.Substring(0, html.IndexOf("</form>", StringComparison.Ordinal)));

                Assert.StartsWith("<form name='alipaysubmit' method='post' action='https://www.alipay.com/cooperate/gateway.do?_input_charset=utf-8'>", html);
                // Alipay amounts are in yuan with two decimals, and the token from the joint login
                // travels in the form.
                Assert.Equal(orderID + "|" + PayAmount(orderID).ToString("F2") + "|tk" + uid + "|MD5", form["out_trade_no"] + "|" + form["total_fee"] + "|" + form["token"] + "|" + form["sign_type"]);
                // The charset is sent in the action's query rather than as an input, so it is
                // added to the fields before the sign is recomputed.
                form["_input_charset"] = "utf-8";
                Assert.Equal(Site.AlipaySign(form, "YOUR_SECURITY_KEY"), form["sign"]);

                // Alipay's notification to NetPay/Alipay_Notify.aspx; the verification knows n1 only
                Func<string, Func<string, string, string, string>> notify = notifyID => (spoil, fee, status) =>
                {
                    Dictionary<string, string> fields = AlipaySigned(Fields("notify_id notify_time trade_status out_trade_no total_fee seller_email sign_type",
                        notifyID, "2024-01-01 12:00:00", status, orderID.ToString(), fee, "seller@shop.example", "MD5"));
                    fields["sign"] += spoil;
                    return Answer(site.Post("NetPay/Alipay_Notify.aspx", fields));
                };
                // A correctly signed full payment is still answered fail when its notify id cannot
                // be verified.
                Assert.Equal("fail", notify("n2")("", PayAmount(orderID).ToString("F2"), "TRADE_SUCCESS"));
                // Amounts are in yuan, WAIT_BUYER_PAY stands for the unpaid status, and success is
                // answered with the word success.
                RefusesThenMarksPaid(orderID, false, "TRADE_SUCCESS", "WAIT_BUYER_PAY", notify("n1"), "fail", "fail", "fail", "success");
            }
        }

        [Fact]
        public void TenpaySignsTheGatewayUrlAndAcceptsOnlyASignedFullPayment()
        {
            int orderID;
            using (Site site = Shopper(13, out orderID))
            {
                string url = Answer(PostBack(site, orderID));
                Dictionary<string, string> query = Inputs(url);

                // The pay button redirects straight to the gateway, so the signed fields are the
                // redirect's query.
                Assert.StartsWith("http://127.0.0.1:8080/StandIn/TenpayGateway.ashx?", url);
                // sp_billno is the order id zero-padded to ten digits, so order 42 becomes
                // 0000000042. total_fee is in fen.
                Assert.Equal(orderID.ToString("0000000000") + "|" + (PayAmount(orderID) * 100).ToString("F0"), query["sp_billno"] + "|" + query["total_fee"]);
                // The sign is recomputed as uppercase MD5 of the pairs from Site.Pairs with the
                // key appended, and it must equal the sign the site sent.
                Assert.Equal(Md5(Site.Pairs(query) + "&key=YOUR_TENPAY_KEY"), query["sign"]);

                // Tenpay's answer through the shopper's browser to NetPay/Tenpay_return.aspx
                RefusesThenMarksPaid(orderID, true, "0", "1", (spoil, fee, result) =>
                {
                    Dictionary<string, string> fields = Fields("cmdno pay_result date transaction_id sp_billno total_fee fee_type bargainor_id attach", "1", result, "20240101",
                        query["transaction_id"], query["sp_billno"], fee, "1", "YOUR_TENPAY_BARGAINOR_ID", "");
                    fields["sign"] = Md5(Site.Pairs(fields) + "&key=YOUR_TENPAY_KEY") + spoil;
                    // Only the text before the first tag is kept: a message for each refusal, or
                    // the redirect target to the order detail on success.
                    return Regex.Match(Answer(site.Send(HttpMethod.Get, "NetPay/Tenpay_return.aspx?" + Query(fields))), "^[^<]*").Value;
                }, "认证签名失败", "支付失败", "支付失败", "http://127.0.0.1:8080/Customer/OrderDetail.aspx?oid=" + orderID);
            }
        }

        [Fact]
        public void BankPaymentsGoThroughTheirSendPagesToASignedGatewayRequest()
        {
            using (Site site = new Site())
            {
                site.SignInNewMember();
                // type, send page, gateway, signed fields in order, the sign's field, merchant key, the order's and amount's fields
                foreach (string[] bank in new[] {
                    new[] { "14", "NetPay/CMBCSend.aspx", "CMBCGateway", "merchantId orderNo amount orderDate", "sign", "YOUR_CMBC_KEY", "orderNo", "amount" },
                    new[] { "17", "NetPay/SPDBSend.aspx", "SPDBGateway", "MercCode TermSsn TranAmt MercDtTm", "Signature", "YOUR_SPDB_KEY", "TermSsn", "TranAmt" },
                    new[] { "19", "NetPay/BOCCSend.aspx", "BOCCGateway", "merchantNo orderNo curCode orderAmount orderTime", "signData", "YOUR_BOC_KEY", "orderNo", "orderAmount" },
                    new[] { "15", "netpay/CCBSend.aspx", "CCBGateway", "MERCHANTID ORDERID PAYMENT CURCODE", "MAC", "YOUR_CCB_KEY", "ORDERID", "PAYMENT" },
                    new[] { "16", "netpay/icbcsend.aspx", "ICBCGateway", "interfaceName interfaceVersion tranData", "merSignMsg", "YOUR_ICBC_KEY", null, null },
                    new[] { "18", "NetPay/YeepaySend.aspx", "YeepayGateway", "p0_Cmd p1_MerId p2_Order p3_Amt p4_Cur p8_Url pr_NeedResponse", "hmac", "YOUR_YEEPAY_KEY", "p2_Order", "p3_Amt" } })
                {
                    // All banks are paid by one signed-in member, each with a fresh order of its
                    // own type. In the ICBC row the order and amount fields are null because both
                    // travel inside the base64 tranData XML.
                    int orderID = NewOrder(site, int.Parse(bank[0]));
                    string send = Answer(PostBack(site, orderID));
                    // The pay button must redirect to the bank's own send page with the order id,
                    // using the path exactly as listed, letter case included.
                    Assert.Equal(Site.Url + bank[1] + "?id=" + orderID, send);

                    // a redirect to the gateway, or a form posting to it
                    string html = Answer(site.Send(HttpMethod.Get, send)), form = "<form id=\"payForm\" method=\"post\" action=\"([^\"]*)\">.*getElementById\\('payForm'\\).submit\\(\\)";
                    // A send page either redirects, in which case Answer returns the gateway URL,
                    // or returns a self-submitting form whose action is the gateway. Inputs then
                    // reads the query or the form fields accordingly.
                    string gateway = html.StartsWith("http") ? html : HttpUtility.HtmlDecode(Regex.Match(html, form).Groups[1].Value);
                    Dictionary<string, string> fields = Inputs(html);
                    string[] signed = bank[3].Split(' ').Select(name => fields[name]).ToArray();

                    Assert.StartsWith("http://127.0.0.1:8080/StandIn/" + bank[2] + ".ashx", gateway);
                    // The hmac gateway signs the concatenated values with HMAC-MD5 in lowercase
                    // hex. The others take uppercase MD5 of the values joined by | with the key
                    // last, for example a|b|KEY.
                    Assert.Equal(bank[4] == "hmac" ? Md5(string.Concat(signed), bank[5]).ToLowerInvariant() : Md5(string.Join("|", signed) + "|" + bank[5]), fields[bank[4]]);
                    // The amount is checked in yuan with two decimals, except inside the ICBC XML,
                    // where it is in fen.
                    Assert.Contains(bank[6] == null ? "<orderid>" + orderID + "</orderid><amount>" + (PayAmount(orderID) * 100).ToString("F0") + "</amount>" : orderID + "|" + PayAmount(orderID).ToString("F2"),
                        bank[6] == null ? Encoding.UTF8.GetString(Convert.FromBase64String(fields["tranData"])) : fields[bank[6]] + "|" + fields[bank[7]]);
                }
            }
        }

        /// <summary>answer(spoil of the sign, amount, status) to a bad sign (if signed), a short amount and a failed status leaves the order
        /// unpaid, to the signed paid full amount marks it paid.</summary>
        private static void RefusesThenMarksPaid(int orderID, bool fen, string paid, string failed, Func<string, string, string, string> answer, params string[] answers)
        {
            // With fen set, amounts are scaled by 100 and formatted without decimals. The short
            // amount is one unit less, so 25.00 gives 2500 and 2499 in fen, or 25.00 and 24.99 in
            // yuan.
            decimal amount = PayAmount(orderID) * (fen ? 100 : 1);
            string format = fen ? "F0" : "F2", full = amount.ToString(format), part = (amount - (fen ? 1 : 0.01m)).ToString(format);
            // The bad-signature step runs only when four answers are given. With three answers it
            // is skipped, and the last three answers always map to short amount, failed status and
            // success.
            if (answers.Length == 4)
            {
                Assert.Equal(answers[0], answer("0", full, paid));
            }
            Assert.Equal(answers[answers.Length - 3], answer("", part, paid));
            Assert.Equal(answers[answers.Length - 2], answer("", full, failed));
            // After the refusals the order must still show neither payment status nor payment
            // time, and only the signed full success sets both.
            Assert.Equal("0|0", Paid(orderID));
            Assert.Equal(answers[answers.Length - 1], answer("", full, paid));
            Assert.Equal("1|1", Paid(orderID));
        }

        [Fact]
        public void YeepayReceiveAcceptsOnlyASignedFullPayment()
        {
            int orderID;
            using (Site site = Shopper(18, out orderID))
            {
                RefusesThenMarksPaid(orderID, false, "1", "0", (spoil, amount, code) =>
                {
                    Dictionary<string, string> fields = Fields("p1_MerId r0_Cmd r1_Code r2_TrxId r3_Amt r4_Cur r5_Pid r6_Order r7_Uid r8_MP r9_BType",
                        "YOUR_YEEPAY_MERCHANT_ID", "Buy", code, "T1", amount, "RMB", "", orderID.ToString(), "", "", "1");
                    // The hmac is lowercase HMAC-MD5 over every value in field order, including
                    // the empty ones.
                    fields["hmac"] = Md5(string.Concat(fields.Values), "YOUR_YEEPAY_KEY").ToLowerInvariant() + spoil;
                    // The heading is captured together with the order number, which appears only
                    // on success, so a refusal yields just its heading after Trim.
                    return Regex.Match(site.Get("NetPay/YeeReceive.aspx?" + Query(fields)),
                        "<h2>(.*)</h2>\\s*(?:<p>订单号：<span class=\"red14\">(\\d+))?").Result("$1 $2").Trim();
                }, "签名验证失败！", "订单或支付金额不正确！", "支付失败！", "支付成功！ " + orderID);
            }
        }

        [Fact]
        public void IcbcReturnAcceptsOnlyASignedFullPayment()
        {
            int orderID;
            using (Site site = Shopper(16, out orderID))
            {
                // notifyData: the base64 of the bank's XML answer; signMsg: MD5 over it and the merchant key, as the request's merSignMsg
                RefusesThenMarksPaid(orderID, true, "1", "2", (spoil, amount, status) =>
                {
                    // The bank's answer is XML holding order id, amount and tranStat, sent
                    // base64-encoded, and the signature is MD5 over that base64 text.
                    string notifyData = Convert.ToBase64String(Encoding.UTF8.GetBytes("<B2CRes><orderInfo><subOrderInfoList><subOrderInfo><orderid>" + orderID + "</orderid><amount>"
                        + amount + "</amount><merAcct>YOUR_ICBC_MERCHANT_ACCOUNT</merAcct></subOrderInfo></subOrderInfoList></orderInfo><bank><TranBatchNo>1</TranBatchNo><tranStat>"
                        + status + "</tranStat></bank></B2CRes>"));
                    // Each refusal is answered fail, and success redirects to the member's order
                    // detail.
                    return Answer(site.Post("NetPay/icbcreturn.aspx", Fields("notifyData signMsg", notifyData, Md5(notifyData + "|YOUR_ICBC_KEY") + spoil)));
                }, "fail", "fail", "fail", Site.Url + "Customer/OrderDetail.aspx?oid=" + orderID);
            }
        }

        [Fact]
        public void ApiReturnAcceptsOnlyASignedFullPayment()
        {
            int orderID;
            using (Site site = Shopper(11, out orderID))
            {
                // The signature is uppercase MD5 of orderID|amount|status|key, with amounts in
                // yuan, and success is answered S.
                RefusesThenMarksPaid(orderID, false, "1", "0", (spoil, amount, status) => Answer(site.Post("NetPay/APIReturn.aspx",
                    Fields("orderID amount status sign", orderID.ToString(), amount, status, Md5(orderID + "|" + amount + "|" + status + "|YOUR_API_KEY") + spoil))),
                    "签名验证失败！", "订单或支付金额不正确！", "支付失败！", "S");
                Assert.Equal("", site.Get("NetPay/APIReturnTest.aspx"));
            }
        }
    }
}
