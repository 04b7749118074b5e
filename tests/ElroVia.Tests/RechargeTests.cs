/*
 * Drives mobile recharge end to end against the running site: each test opens a Site session,
 * usually signs in a fresh member, reads pages with Get, calls web methods with Call, and checks
 * the html or the database rows through DbHelper. A recharge order made by CreateRechargeOrder
 * first shows up as pending under Status=1 in the virtual order list and in SearchVitualOrderList
 * with status 1. Confirming it, on affirmVirtualOrder.aspx or through InsertVirtualWaveInfo, moves
 * it to the status 2 listing.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>Mobile recharge: the home page's box, the confirm page, the recharge order and the virtual order list.</summary>
    public class RechargeTests
    {
        /// <summary>
        /// Makes a recharge order with payment type 11, which the confirm page labels 支付宝, and
        /// returns the new OrderID from the answer's "d". Callers sign a member in first.
        /// </summary>
        private static int RechargeOrder(Site site, int productID, string phone)
        {
            return (int)site.Call("OrderWebService", "CreateRechargeOrder", new { productID = productID, collPhone = phone, paymentType = 11, requestContent = "" });
        }

        /// <summary>The row of the order in the virtual order list of that query, "" when it is not listed.</summary>
        private static string ListRow(Site site, string query, int orderID)
        {
            // The lazy .*? stops at the first </TR> after the id cell, so the match is that one
            // row; the "</TD>" after the id keeps order 12 from matching row 123. Without a match,
            // Value is "", which the tests compare against.
            return Regex.Match(site.Get("VitualOrder/VitualOrderList.aspx" + query), "<TR><TD>" + orderID + "</TD>.*?</TR>").Value;
        }

        /// <summary>The order ids SearchVitualOrderList answers.</summary>
        private static int[] Search(Site site, int status, string startDay, string endDay)
        {
            // The answer's "Val" is a list of order objects; only each one's OrderID is kept.
            IDictionary answer = (IDictionary)site.Call("VirtualOrderWebService", "SearchVitualOrderList", new { RechargeStatus = status, StartDay = startDay, EndDay = endDay });
            return ((IEnumerable)answer["Val"]).Cast<IDictionary>().Select(o => (int)o["OrderID"]).ToArray();
        }

        [Fact]
        public void HomePageOffersTheFaceValuesOfTheRechargeProducts()
        {
            using (Site site = new Site())
            {
                string html = site.Get("/");

                Assert.Matches("<div id=\"rechargeOpen\"\\s*>", html);
                Assert.Contains("<div id=\"rechargeClosed\" style=\"display: none;\">", html);
                // Each option's value is the price and its text the face value, e.g. 49.50 for 50,
                // with 100 preselected.
                Assert.Contains("<select id=\"rechargeAmount\"><option value=\"29.80\">30</option><option value=\"49.50\">50</option><option value=\"98.50\" selected>100</option></select>", html);
                Assert.Contains("<input type=\"hidden\" id=\"rechargeStatus\" value=\"Y\" />", html);
                Assert.Contains("/Scripts/recharge.js", html);
            }
        }

        [Fact]
        public void MemberConfirmsTheRechargeProductOfTheNumbersCarrier()
        {
            using (Site site = new Site())
            {
                site.SignInNewMember();
                string html = site.Get("Product/RechargeConfirmOrder.aspx?pid=50&tel=13800138000");

                // pid is the face value and the number's carrier picks the product: 50 for a China
                // Mobile number is product 202.
                Assert.Contains("data-product-id=\"202\" data-phone=\"13800138000\"", html);
                Assert.Contains("中国移动充值 50元", html);
                Assert.Contains("value=\"11\" />支付宝", html);
                Assert.DoesNotContain("货到付款", html);
            }
        }

        [Fact]
        public void ConfirmPageSendsVisitorsToLoginAndAnswersUnknownAmountsAndNumbers()
        {
            using (Site site = new Site())
            {
                // Send instead of Get, since Get throws on the 302 and the client does not follow
                // redirects, so Location can be read.
                HttpResponseMessage response = site.Send(HttpMethod.Get, "Product/RechargeConfirmOrder.aspx?pid=50&tel=13800138000");
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.EndsWith("/Login.aspx", response.Headers.Location.ToString());

                site.SignInNewMember();
                Assert.Contains("中国联通充值 100元", site.Get("Product/RechargeConfirmOrder.aspx?pid=100&tel=13012345678"));
                // The code reports every number that is neither China Mobile nor Unicom as 电信.
                Assert.Contains("中国电信充值 30元", site.Get("Product/RechargeConfirmOrder.aspx?pid=30&tel=12345"));
                // 70 is not an offered face value; the page still answers with success but only an
                // alert that sends the shopper home, with no order form.
                string unknown = site.Get("Product/RechargeConfirmOrder.aspx?pid=70&tel=13800138000");
                Assert.Contains("alert('订单商品信息有问题,请重新选择购买！谢谢');window.location.href='/'", unknown);
                Assert.DoesNotContain("id=\"rechargeOrder\"", unknown);
            }
        }

        [Fact]
        public void RechargeOrderWaitsInTheVirtualListUntilConfirmed()
        {
            using (Site site = new Site())
            {
                int userID = site.SignInNewMember();
                int orderID = RechargeOrder(site, 205, "13012345678");

                // Expected, in order: order type 3, payment type 11, unpaid 0, price 49.50, the
                // member, product 205, quantity 1, the number and recharge status 1.
                Assert.Equal("3|11|0|49.50|" + userID + "|205|1|13012345678|1", string.Join("|", DbHelper.GetRow("SELECT o.OrderType, o.PaymentType, "
                    + "o.PaymentStatus, o.PayAmount, o.OrderUser, d.ProductID, d.Quantity, r.RechargeNumber, r.RechargeStatus FROM Orders o "
                    + "JOIN OrderDetail d ON d.OrderID = o.OrderID JOIN RechargeOrder r ON r.OrderID = o.OrderID WHERE o.OrderID = @p0", orderID).ItemArray));
                // Creating the order queues a mail in group 2000, keyed by the order, number and
                // member.
                Assert.Equal("2000", DbHelper.Scalar("SELECT MailGroupID FROM MailQueue WHERE KeyData = @p0", "OrderID=" + orderID + "&TelePhone=13012345678&UserID=" + userID));
                Assert.Contains("￥49.50", site.Get("Product/SubmitOrder.aspx?id=" + orderID));

                // The pending row shows the number, face value 50, a time cell, 待充值, and a
                // chongzhi call with the order's id.
                Assert.Matches("<TD>13012345678</TD><TD>50</TD><TD>[^<]+</TD><TD>待充值</TD>.*chongzhi\\(" + orderID + "\\)", ListRow(site, "?Status=1", orderID));
                // Confirming moves the order out of Status=1 into Status=2 and records a
                // VirtualWaveInfo row whose Creator is "dianqu".
                site.Get("VitualOrder/affirmVirtualOrder.aspx?OrderID=" + orderID);

                Assert.Contains("<TD>已充值</TD>", ListRow(site, "?Status=2", orderID));
                Assert.Equal("", ListRow(site, "?Status=1", orderID));
                Assert.Equal("dianqu", DbHelper.Scalar("SELECT Creator FROM VirtualWaveInfo WHERE OrderID = @p0", orderID));

                // a number with markup stays text in the list's html and xml
                int marked = RechargeOrder(site, 205, "<b>138</b>]]>");
                // LoadXml throws if the number's markup or "]]>" broke the page's xml, and the row
                // must show the number escaped.
                string list = site.Get("VitualOrder/VitualOrderList.aspx?Status=1");
                new System.Xml.XmlDocument().LoadXml(list);
                Assert.Contains("<TR><TD>" + marked + "</TD><TD>&lt;b&gt;138&lt;/b&gt;]]&gt;</TD>", list);
            }
        }

        [Fact]
        public void VirtualOrderServiceSearchesByStatusAndDaysAndRechargesTheListedOrders()
        {
            using (Site site = new Site())
            {
                site.SignInNewMember();
                int first = RechargeOrder(site, 201, "13800138000"), second = RechargeOrder(site, 209, "18912345678");
                // Days go as yyyy-MM-dd, and "" leaves that end of the range open: starting
                // tomorrow or ending yesterday must leave out today's order.
                string today = DateTime.Now.ToString("yyyy-MM-dd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");

                Assert.Contains(first, Search(site, 1, today, today));
                Assert.Contains(second, Search(site, 0, "", ""));
                Assert.DoesNotContain(first, Search(site, 1, tomorrow, ""));
                Assert.DoesNotContain(first, Search(site, 1, "", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));

                // One call recharges both orders, given as their ids joined by a comma.
                site.Call("VirtualOrderWebService", "InsertVirtualWaveInfo", new { OrderID = first + "," + second });

                int[] recharged = Search(site, 2, today, "");
                Assert.Contains(first, recharged);
                Assert.Contains(second, recharged);
                Assert.DoesNotContain(first, Search(site, 1, "", ""));
                Assert.Contains("SearchVitualOrderList", site.Get("WebService/VirtualOrderWebService.asmx?WSDL"));
            }
        }
    }
}
