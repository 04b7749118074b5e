/*
 * Runs the checkout and order pages and the OrderWebService calls against a live site, then checks
 * the results both in the returned HTML and straight in the database. Each test opens its own Site
 * sessions, fills a cart, saves addresses and places orders through the private helpers, so the
 * order of calls matters: a cart must be filled before an order is placed, and a cart is filled
 * again before each later order, since an order empties it. Expected sums are traced from product
 * prices, delivery rules and coupon amounts in the comments below.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Dalravik.DB.Access;
using Dalravik.Framework.BizModule;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>Checkout and orders: confirm order, addresses, delivery fees, coupons, balance, order list, detail and cancel.</summary>
    [Collection("Product 106's panic buy")]
    public class CheckoutTests
    {
        /// <summary>A signed-in new member with that balance.</summary>
        private static Site Member(decimal balance, out int userID)
        {
            // The caller owns the returned Site and disposes it with a using block.
            Site site = new Site();
            userID = site.SignInNewMember(balance);
            return site;
        }

        private static void Cart(Site site, int productID, int num)
        {
            // Adding to the cart answers with a redirect, so anything other than 302 Found fails
            // the test at once.
            Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add&id=" + productID + "&num=" + num).StatusCode);
        }

        /// <summary>Saves a new address in that area (district) and answers its id.</summary>
        private static int Address(Site site, int areaID)
        {
            string view = (string)site.Call("OrderWebService", "CreateAddress", new { title = "家", realName = "张三", areaID = areaID, address = "中山路1号",
                telephone = "", cellphone = "13800000000", zipCode = "100000", email = "" });
            // The service answers with the rendered address view rather than an id, so the id is
            // read back from its data-address-id attribute.
            return int.Parse(Regex.Match(view, "data-address-id=\"(\\d+)\"").Groups[1].Value);
        }

        private static int Order(Site site, int paymentType, int address, int deliverID, decimal useBalance = 0, string code = "")
        {
            // Every order asks for an invoice of type 2 with a fixed title, which the first test
            // reads back from OrderInvoice.
            return (int)site.Call("OrderWebService", "CreateOrder", new { paymentType = paymentType, userAddress = address, deliverID = deliverID, requestTime = "任何时间",
                requestContent = "", useBalance = useBalance, code = code, useInvoice = true, invoiceType = 2, invoiceTitle = "测试公司" });
        }

        private static string Fees(Site site, int address)
        {
            string html = (string)site.Call("OrderWebService", "GetDeliverAndFeeHtml", new { addressID = address });
            // Reduces the delivery HTML to "deliverID:fee" pairs in page order, for example
            // "1:0.00,2:30.00,13:80.00"; an area with no delivery option gives "".
            return string.Join(",", Regex.Matches(html, "value=\"(\\d+)\" data-fee=\"([0-9.]+)\"").Cast<Match>().Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value));
        }

        /// <summary>The first row's values joined by "|".</summary>
        private static string Row(string sql, params object[] args)
        {
            // ItemArray keeps the column order of the SELECT, so expected strings must list values
            // in that same order.
            return string.Join("|", DbHelper.GetRow(sql, args).ItemArray);
        }

        private static string Error(Func<object> call)
        {
            // Fails the test unless the call throws WebServiceException, and answers that
            // exception's message so the caller can match it.
            return Assert.Throws<WebServiceException>(call).Message;
        }

        [Fact]
        public void MemberOrdersTheCartAndFindsTheOrderInListAndDetail()
        {
            int userID;
            using (Site site = Member(50, out userID))
            {
                Cart(site, 103, 2);
                // The confirm page shows the 50 balance the member was signed in with.
                Assert.Contains("<span id=\"currentBalance\">50.00</span>", site.Get("Product/ConfirmOrder.aspx"));
                int address = Address(site, 30101);
                // The CPSinfo cookie must be set before the order is placed; its PartnerID and
                // SourceUserID come back in the CPSOrders row checked below.
                site.Cookies.Add(new Uri(Site.Url), new Cookie("CPSinfo", "PartnerID=666888&SourceUserID=u1"));

                // Two units of product 103 at 55.90 give 111.80; the YH10 coupon takes 10 off, so
                // TotalAmount is 101.80, and adding the 30 delivery fee for deliver 2 while
                // subtracting 20 of balance gives PayAmount 111.80. The balance drops from 50 to
                // 30.
                int orderID = Order(site, 11, address, 2, 20, "YH10");

                // The last column counts MailQueue rows keyed by order and user and must be
                // exactly 1.
                Assert.Equal("101.80|111.80|20.00|30.00|YH10|0|30.00|测试公司|2|666888|u1|1", Row("SELECT o.TotalAmount, o.PayAmount, o.UsedBalance, o.DeliverAmount, "
                    + "o.PromotionCode, o.PaymentStatus, u.Balance, i.InvoiceTitle, g.Quantity, c.PartnerID, c.PUserID, (SELECT COUNT(*) FROM MailQueue WHERE KeyData = @p1) "
                    + "FROM Orders o JOIN UserInfo u ON u.UserID = o.OrderUser JOIN OrderInvoice i ON i.OrderID = o.OrderID JOIN GroupBuyOrder g ON g.OrderID = o.OrderID "
                    + "JOIN CPSOrders c ON c.OrderID = o.OrderID WHERE o.OrderID = @p0", orderID, "OrderID=" + orderID + "&UserID=" + userID));
                // Placing the order has emptied the cart.
                Assert.DoesNotContain("伊利纯牛奶", site.Get("Product/ShoppingCart.aspx"));
                Assert.Contains("请在48小时内完成支付", site.Get("Product/SubmitOrder.aspx?id=" + orderID));
                Assert.Contains("data-order-id=\"" + orderID + "\"", site.Get("Customer/OrderList.aspx"));
                string detail = site.Get("Customer/OrderDetail.aspx?oid=" + orderID);
                Assert.Contains("productid=103", detail);
                Assert.Contains("江苏省 南京市 玄武区 中山路1号", detail);
            }
        }

        [Fact]
        public void AnonymousShopperKeepsAddressesInACookieAndOrdersCashOnDelivery()
        {
            using (Site site = new Site())
            {
                Cart(site, 105, 1);
                // An anonymous visitor with no saved address is shown the address form.
                Assert.Contains("id=\"addressForm\"", site.Get("Product/ConfirmOrder.aspx"));
                int address = Address(site, 10103);
                string view = (string)site.Call("OrderWebService", "UpdateAddress", new { addressID = address, title = "家", realName = "王五", areaID = 10103,
                    address = "中关村大街1号", telephone = "010-1234", cellphone = "", zipCode = "100080", email = "" });
                Assert.Contains("北京市 北京市 海淀区 中关村大街1号", view);
                Assert.Contains("data-address-id=\"" + address + "\"", site.Get("Product/ConfirmOrder.aspx"));
                Assert.Contains("value=\"" + address + "\" checked", (string)site.Call("OrderWebService", "GetAddressEditHtml", new { addressID = address }));
                using (Site other = new Site())
                {
                    // A second session cannot see the first session's address and gets an empty
                    // view.
                    Assert.Equal("", other.Call("OrderWebService", "GetAddressViewHtml", new { addressID = address }));
                    // Updating another session's address is refused, and the database row keeps
                    // the name from the first session's update.
                    Assert.Contains("错误的地址信息", Error(() => other.Call("OrderWebService", "UpdateAddress", new { addressID = address, title = "家", realName = "赵六", areaID = 10103,
                        address = "别处1号", telephone = "", cellphone = "", zipCode = "", email = "" })));
                    Assert.Equal("王五", DbHelper.Scalar("SELECT RealName FROM UserAddress WHERE UserAddressID = @p0", address));
                }

                Assert.Equal("联通", site.Call("OrderWebService", "GetTelePhoneLocation", new { telephone = "13012345678" }));
                int orderID = Order(site, 1, address, 1);

                // Orders without a signed-in member are stored under user 10000.
                Assert.Equal("10000|2|70.90", Row("SELECT OrderUser, PaymentStatus, PayAmount FROM Orders WHERE OrderID = @p0", orderID));
                Assert.Contains("您选择了货到付款", site.Get("Product/SubmitOrder.aspx?id=" + orderID));
                // The anonymous session cannot cancel its own order; the call answers 0.
                Assert.Equal(0, site.Call("OrderWebService", "CancelOrder", new { orderID = orderID }));
            }
        }

        [Fact]
        public void DeliveryFeesFollowTheAddressWeightAmountAndOwnFees()
        {
            using (Site site = new Site())
            {
                Cart(site, 103, 2);
                int beijing = Address(site, 10101), jiangsu = Address(site, 30101), xinjiang = Address(site, 60101);

                // 12.6 kg, 111.80: delivered at home free from 99, express 10 for 3 kg + 2 a kg started, EMS 20 for 1 kg + 5 a kg
                Assert.Equal("1:0.00,2:30.00,13:80.00", Fees(site, beijing));
                // The Jiangsu address has no deliver 1, and the Xinjiang address has no deliver
                // option at all.
                Assert.Equal("2:30.00,13:80.00", Fees(site, jiangsu));
                Assert.Equal("", Fees(site, xinjiang));
                Assert.Contains("该地区暂不支持配送", (string)site.Call("OrderWebService", "GetDeliverAndFeeHtml", new { addressID = xinjiang }));
                // with the rice (own fee 5 from 99): a free deliver costs 5, the others lose the base price of the rice's 5.1 kg and take the 5
                Cart(site, 106, 1);
                Assert.Equal("1:5.00,2:35.00,13:90.00", Fees(site, beijing));
                // The EMS order to Jiangsu stores a delivery amount of 90.00.
                Order(site, 1, jiangsu, 13);
                Assert.Equal(90.00m, DbHelper.Scalar("SELECT DeliverAmount FROM Orders WHERE UserAddress = @p0", jiangsu));
                // a deliver without a fee for the address costs nothing
                Cart(site, 103, 1);
                // Deliver 1 has no fee for the Jiangsu address, so its order stores 0.00 even
                // though the option is missing from that address's list.
                Assert.Equal(0.00m, DbHelper.Scalar("SELECT DeliverAmount FROM Orders WHERE OrderID = @p0", Order(site, 1, jiangsu, 1)));
            }
            // by the name of the visitor's area: express to Beijing for 4 kg, at most the lowest own fee of the products
            Assert.Equal(12.00m, new OrderModule().GetDeliveryAreaFee("北京", 2, 50, 4, -1));
            Assert.Equal(5.00m, new OrderModule().GetDeliveryAreaFee("江苏省南京市", 2, 50, 4, 5));
            // Product 106 is listed with its own fee of 5.00 for Shanghai.
            Assert.Equal(5.00m, new ProductModule().CheckFreeShippingProduct("上海")[106]);
        }

        [Fact]
        public void CouponsAreCheckedForDatesMinimumPagesReuseAndMembers()
        {
            int userID;
            using (Site anonymous = new Site())
            using (Site site = Member(0, out userID))
            {
                Cart(anonymous, 103, 2);
                // Coupons are refused before any other check when no member is signed in.
                Assert.Contains("未登录用户不能使用优惠券", Error(() => anonymous.Call("OrderWebService", "ValidPromotionCode", new { code = "YH10" })));
                Cart(site, 103, 1);
                Cart(site, 105, 1);
                Func<string, object> valid = code => site.Call("OrderWebService", "ValidPromotionCode", new { code = code });

                // A fixed-amount coupon is answered as the sum taken off, a percentage coupon as
                // its factor (0.95).
                Assert.Equal(10.00m, valid("YH10"));
                Assert.Equal(0.95m, valid("ZK95"));
                Assert.Contains("已经未生效或者过期", Error(() => valid("YHOLD")));
                Assert.Matches("必须消费满足.500.00才能使用", Error(() => valid("YH500")));
                Assert.Contains("无效的优惠券【NONE】", Error(() => valid("NONE")));
                // 121.80 in the cart, but only 55.90 of the milk page's products
                Assert.Contains("需购买指定商品满100.00元", Error(() => valid("YHMILK")));

                // A fresh code for each run, so its single use cannot have been taken by an
                // earlier run.
                string limited = "CO" + Guid.NewGuid().ToString("N").Substring(0, 8);
                DbHelper.Execute("INSERT INTO PromotionCode (CodeValue, StartTime, EndTime, UsedLimit, PromotionAmount, AllowReUsed) VALUES (@p0, NOW(), NOW() + INTERVAL 1 DAY, 1, 5, 1)", limited);
                int address = Address(site, 10101);
                // The cart holds 103 at 55.90 and 105 at 65.90, 121.80 in all; the new code takes
                // 5 off, leaving a TotalAmount of 116.80.
                Assert.Equal(116.80m, DbHelper.Scalar("SELECT TotalAmount FROM Orders WHERE OrderID = @p0", Order(site, 1, address, 1, 0, limited)));
                // Each order empties the cart, so it is filled again before every later check.
                Cart(site, 103, 2);
                Order(site, 1, address, 1, 0, "YH10");
                Cart(site, 103, 2);
                // With UsedLimit 1 the limited code is used up after one order; YH10 is refused
                // for this member after one use. Both refusals happen when checking the code and
                // when ordering with it.
                Assert.Contains("已经被使用完", Error(() => valid(limited)));
                Assert.Contains("已经被使用完", Error(() => Order(site, 1, address, 1, 0, limited)));
                Assert.Contains("只能被使用一次", Error(() => valid("YH10")));
                Assert.Contains("只能被使用一次", Error(() => Order(site, 1, address, 1, 0, "YH10")));
            }
        }

        [Fact]
        public void BalanceIsRefusedBeyondWhatIsLeftAndComesBackWhenTheOrderIsCancelled()
        {
            int userID, otherID;
            using (Site site = Member(30, out userID))
            using (Site other = Member(0, out otherID))
            {
                Cart(site, 105, 1);
                int address = Address(site, 10101);
                // The member holds 30, so asking for 30.01 is refused, and a negative amount is
                // refused too.
                Assert.Contains("账户余额不足", Error(() => Order(site, 1, address, 1, 30.01m)));
                Assert.Contains("余额金额错误", Error(() => Order(site, 1, address, 1, -1)));
                int orderID = Order(site, 1, address, 1, 30);
                // Using the whole 30 leaves a balance of 0.00.
                Assert.Equal(0.00m, DbHelper.Scalar("SELECT Balance FROM UserInfo WHERE UserID = @p0", userID));

                // Only the owner can cancel: another member gets 0, the owner gets 1, and a second
                // cancel gets 0. The 30 of balance comes back on the cancel that succeeds.
                Assert.Equal(0, other.Call("OrderWebService", "CancelOrder", new { orderID = orderID }));
                Assert.Equal(1, site.Call("OrderWebService", "CancelOrder", new { orderID = orderID }));
                Assert.Equal(0, site.Call("OrderWebService", "CancelOrder", new { orderID = orderID }));
                Assert.Equal(30.00m, DbHelper.Scalar("SELECT Balance FROM UserInfo WHERE UserID = @p0", userID));
                Assert.Contains("已取消", site.Get("Customer/OrderList.aspx"));

                Cart(site, 105, 1);
                int paid = Order(site, 11, address, 1);
                // Marks the order as paid straight in the database; a paid order then cannot be
                // cancelled.
                DbHelper.Execute("UPDATE Orders SET PaymentStatus = 1 WHERE OrderID = @p0", paid);
                Assert.Equal(0, site.Call("OrderWebService", "CancelOrder", new { orderID = paid }));

                // more balance than the order costs: only the order's cost is used
                DbHelper.Execute("UPDATE UserInfo SET Balance = 100 WHERE UserID = @p0", otherID);
                Cart(other, 105, 1);
                // The order costs 70.90, so only 70.90 of the offered 100 is used, PayAmount is
                // 0.00 and 29.10 stays in the balance.
                int covered = Order(other, 1, Address(other, 10101), 1, 100);
                Assert.Equal("70.90|0.00|29.10", Row("SELECT o.UsedBalance, o.PayAmount, u.Balance FROM Orders o JOIN UserInfo u ON u.UserID = o.OrderUser WHERE o.OrderID = @p0", covered));
            }
        }

        [Fact]
        public void OrderListShowsRecentOrAllOrdersByNameOrIdInPagesOfTwenty()
        {
            int userID;
            using (Site site = Member(0, out userID))
            {
                // One order four months old with product 109, plus 21 orders from the last
                // minutes, so 22 in all.
                int old = DbHelper.Insert("INSERT INTO Orders (OrderUser, OrderTime) VALUES (@p0, NOW() - INTERVAL 4 MONTH)", userID);
                DbHelper.Execute("INSERT INTO OrderDetail (OrderID, ProductID, Quantity) VALUES (@p0, 109, 1)", old);
                for (int i = 0; i < 21; i++)
                {
                    DbHelper.Execute("INSERT INTO Orders (OrderUser, OrderTime) VALUES (@p0, NOW() - INTERVAL @p1 MINUTE)", userID, i);
                }
                Func<string, int> rows = query => Regex.Matches(site.Get("Customer/OrderList.aspx" + query), "data-order-id=").Count;

                // The default list shows only the 21 recent orders, 20 on the first page and 1 on
                // the second; Type=0 takes all 22, leaving 2 for page 2.
                Assert.Equal(20, rows(""));
                Assert.Contains("共 21 个订单", site.Get("Customer/OrderList.aspx"));
                Assert.Equal(1, rows("?pageID=2"));
                Assert.Equal(2, rows("?Type=0&pageID=2"));
                // Searching by product name finds only the old order, so it matches with Type=0
                // and not in the default recent list; queryType=2 searches by order id.
                Assert.Equal(1, rows("?Type=0&queryType=1&Name=" + Uri.EscapeDataString("汤锅")));
                Assert.Equal(0, rows("?queryType=1&Name=" + Uri.EscapeDataString("汤锅")));
                Assert.Equal(1, rows("?Type=0&queryType=2&Name=" + old));
            }
        }

        [Fact]
        public void PaymentTypesAreFilteredAndTheCcbCardGetsItsDiscount()
        {
            int userID;
            using (Site site = Member(0, out userID))
            {
                Cart(site, 105, 2);
                Cart(site, 106, 1);
                Cart(site, 108, 3);
                string confirm = site.Get("Product/ConfirmOrder.aspx");
                Assert.Contains("name=\"paymentType\" value=\"1\"", confirm);
                // 105 has the CCB price 59.90 (6.00 less a unit), 106 the Discount 0.95 (39.90 * 0.05, rounded), 108 is on sale (8.00 for 2 an order)
                Assert.Contains("data-amount=\"14.00\"", confirm);
                int orderID = Order(site, 15, Address(site, 10101), 1);
                // Items sum to 131.80 + 39.90 + 35.90 = 207.60; less the 14.00 card discount that
                // gives TotalAmount 193.60, and PayAmount is 5.00 more.
                Assert.Equal("193.60|198.60", Row("SELECT TotalAmount, PayAmount FROM Orders WHERE OrderID = @p0", orderID));
                string detail = site.Get("Customer/OrderDetail.aspx?oid=" + orderID);
                Assert.Contains("促销价:￥8.00X2<br/>原　价:￥19.90X1</td><td class=\"alignCenter\">￥35.90", detail);
                Assert.Contains("建设银行卡优惠：-￥14.00", detail);

                // Linking the member to an Alipay joint account changes the list of payment types,
                // which now has 3 entries.
                DbHelper.Execute("INSERT INTO JointUser (Customer, JointUserID, UserID) VALUES ('Alipay', @p0, @p0)", userID);
                Cart(site, 105, 1);
                Assert.Equal(3, Regex.Matches(site.Get("Product/ConfirmOrder.aspx"), "name=\"paymentType\"").Count);
                // a group-buy product (through its promotion code) is never paid on delivery
                string code = "CO" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
                DbHelper.Execute("INSERT INTO GroupPromotionCode (PromotionCode, ProductID, Quantity, EndDate) VALUES (@p0, 104, 1, NOW() + INTERVAL 1 DAY)", code);
                site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add_promotioncode&proCode=" + code);
                // With the group-buy product in the cart, the first payment type offered is 11.
                Assert.Equal("11", Regex.Match(site.Get("Product/ConfirmOrder.aspx"), "name=\"paymentType\" value=\"(\\d+)\"").Groups[1].Value);
            }
        }

        [Fact]
        public void UserAreaLocatesTheVisitorByIpOrTakesTheChosenArea()
        {
            // Calls UserArea.ashx without following redirects, with the given address in
            // X-Forwarded-For, and answers the decoded UserArea cookie and the redirect path as
            // "cookie -> path".
            Func<string, string, string> area = (query, ip) =>
            {
                CookieContainer cookies = new CookieContainer();
                using (HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }))
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, Site.Url + "Users/UserArea.ashx" + query);
                    request.Headers.Add("X-Forwarded-For", ip);
                    HttpResponseMessage response = client.SendAsync(request).Result;
                    Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                    return WebUtility.UrlDecode(cookies.GetCookies(new Uri(Site.Url))["UserArea"].Value) + " -> " + new Uri(new Uri(Site.Url), response.Headers.Location).AbsolutePath;
                }
            };

            Assert.Equal("Area=全国地区&Province=本机地址&WareHouse=1 -> /", area("", "127.0.0.1"));
            // A local ReturnUrl is followed, while a ReturnUrl pointing to another host sends the
            // visitor to / instead.
            Assert.Equal("Area=江浙沪地区&Province=江苏省南京市测试网络&WareHouse=2 -> /Product/ConfirmOrder.aspx", area("?ReturnUrl=%2FProduct%2FConfirmOrder.aspx", "192.0.2.10"));
            Assert.Equal("Area=江浙沪地区&Province=江苏省南京市&WareHouse=2 -> /", area("?ReturnUrl=http%3A%2F%2Fexample.com%2F", "192.0.2.200"));
            Assert.Equal("Area=京津地区&Province=北京市海淀区测试网络&WareHouse=1 -> /", area("", "198.51.100.7"));
            Assert.Equal("Area=全国地区&Province=IANA保留地址&WareHouse=1 -> /", area("", "8.8.8.8"));
            // An area chosen with areaID and areaName takes the place of the located area, while
            // Province still comes from the address.
            Assert.Equal("Area=江浙沪地区&Province=本机地址&WareHouse=2 -> /", area("?areaID=2&areaName=" + Uri.EscapeDataString("江浙沪地区"), "127.0.0.1"));

            using (Site site = new Site())
            {
                Cart(site, 113, 1);
                Assert.DoesNotContain("不能配送到您所在的地区", site.Get("Product/ConfirmOrder.aspx"));
                string cart = site.Get("Product/ShoppingCart.aspx");
                Assert.Contains("送货至：全国地区", cart);
                // The cart's link for the other area is HTML-encoded in the page, so it is decoded
                // before being sent.
                string link = WebUtility.HtmlDecode(Regex.Match(cart, "<a href=\"/([^\"]*)\">江浙沪地区</a>").Groups[1].Value);
                // The Referer header sets where the area link redirects back to, here the cart.
                HttpResponseMessage chosen = site.Send(HttpMethod.Get, link, referrer: Site.Url + "Product/ShoppingCart.aspx");
                Assert.Equal("/Product/ShoppingCart.aspx", chosen.Headers.Location.OriginalString);
                Assert.EndsWith("&WareHouse=2", site.Cookies.GetCookies(new Uri(Site.Url))["UserArea"].Value);
                Assert.Contains("送货至：江浙沪地区", site.Get("Product/ShoppingCart.aspx"));
                // After switching to WareHouse 2, product 113 can no longer be delivered, and the
                // order placed afterwards stores WareHouse 2.
                Assert.Contains("不能配送到您所在的地区", site.Get("Product/ConfirmOrder.aspx"));
                Assert.Equal("2", Row("SELECT WareHouse FROM Orders WHERE OrderID = @p0", Order(site, 1, Address(site, 20101), 2)));
            }
        }
    }
}
