/*
 * Runs the shop's promotion, group-buy and sec-kill pages and web services end to end, and checks
 * the rendered HTML, redirects, cookies and the rows written to the database. Private helpers wrap
 * the service calls, such as making an address, placing an order, solving the captcha and adding
 * the sec-kill item, so each test reads as a shopper's steps. Some tests change shared rows such
 * as SaleActivity, GroupBuy and SecKill, and put them back in a finally block. The sec-kill
 * helpers have to run in order: open the frame, read the drawn sum, answer it, then add to the
 * cart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml;
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>Promotion pages, group buys, group purchases ordered with voucher codes, and the phone's sec-kill.</summary>
    [Collection("Product 106's panic buy")]
    public class PromotionTests
    {
        /// <summary>
        /// Product ID used by the sec-kill tests and by the area deal test; the sec-kill page is
        /// asserted to render data-product-id="21223".
        /// </summary>
        private const int Phone = 21223;

        /// <summary>
        /// Creates a delivery address in the given area for the signed-in shopper and takes its ID
        /// from the data-address-id attribute in the returned HTML. If that attribute is missing,
        /// int.Parse fails and the test errors here rather than later.
        /// </summary>
        private static int Address(Site site, int areaID)
        {
            string view = (string)site.Call("OrderWebService", "CreateAddress", new { title = "家", realName = "张三", areaID = areaID, address = "中山路1号",
                telephone = "", cellphone = "13800000000", zipCode = "100000", email = "" });
            return int.Parse(Regex.Match(view, "data-address-id=\"(\\d+)\"").Groups[1].Value);
        }

        /// <summary>Orders the cart, paid by Alipay, delivered by express.</summary>
        private static int Order(Site site, int address)
        {
            // The service result is unboxed straight to int, so the call must return the new
            // order's ID; service refusals surface as exceptions, which Error turns into their
            // messages.
            return (int)site.Call("OrderWebService", "CreateOrder", new { paymentType = 11, userAddress = address, deliverID = 2, requestTime = "",
                requestContent = "", useBalance = 0, code = "", useInvoice = false, invoiceType = 0, invoiceTitle = "" });
        }

        /// <summary>
        /// Always orders group purchase 1; only the voucher code and address vary between callers.
        /// </summary>
        private static int GroupOrder(Site site, string code, int address)
        {
            return (int)site.Call("OrderWebService", "CreateGroupOrder", new { groupPurchaseID = 1, voucherCode = code, userAddress = address, paymentType = 1,
                requestTime = "", requestContent = "" });
        }

        /// <summary>
        /// Joins the columns of the first matching row with "|", so a test can check several
        /// columns in one string such as "29.90|1|29.90".
        /// </summary>
        private static string Row(string sql, params object[] args)
        {
            return string.Join("|", DbHelper.GetRow(sql, args).ItemArray);
        }

        /// <summary>
        /// Assert.Throws needs the exact WebServiceException type, and the message is returned so
        /// the test can compare it with the server's refusal text.
        /// </summary>
        private static string Error(Func<object> call)
        {
            return Assert.Throws<WebServiceException>(call).Message;
        }

        private static string GroupCode(Site site, string code)
        {
            // The service wraps its answer in a "Val" dictionary; the result comes back as
            // "number|groupID", for example "5|1" for a valid code and "0|0" for an unknown one.
            var val = (Dictionary<string, object>)((Dictionary<string, object>)site.Call("GroupBuyWebService", "ValidateGroupCode", new { code = code }))["Val"];
            return val["number"] + "|" + val["groupID"];
        }

        private static string Location(Site site, string path)
        {
            // The redirect must not be followed: the 302 is asserted first, and then the raw
            // Location header is returned in its relative form, such as "/".
            HttpResponseMessage response = site.Send(HttpMethod.Get, path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.OriginalString;
        }

        private static string Answer(Site site, int calResult)
        {
            var form = new Dictionary<string, string> { { "calResult", calResult.ToString() } };
            // Posts the shopper's answer to the captcha; the page replies with the bare text "ok"
            // or "fail".
            return site.Post("Promotion/PromotionSeckillCalVal.aspx", form).Content.ReadAsStringAsync().Result;
        }

        /// <summary>Opens ValiCode.aspx's picture and reads its sum as a shopper does: the "a + b = ?" whose drawing matches it best.</summary>
        private static int Sum(Site site)
        {
            HttpResponseMessage response = site.Send(HttpMethod.Get, "ValiCode.aspx");
            Assert.Equal("image/jpeg", response.Content.Headers.ContentType.MediaType);
            using (Bitmap image = new Bitmap(response.Content.ReadAsStreamAsync().Result))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                // Candidates are 11 to 99 with a nonzero second digit, giving every "a + b" with a
                // and b from 1 to 9; for example n = 37 is drawn as "3 + 7 = ?" and gives 10. Each
                // candidate is ranked by how many of its pixels differ from the picture, and the
                // closest one's digit sum is returned. OrderBy is stable, so ties go to the
                // smaller n.
                return Enumerable.Range(11, 89).Where(n => n % 10 > 0).OrderBy(n =>
                {
                    using (Bitmap drawn = new Bitmap(120, 30))
                    using (Graphics g = Graphics.FromImage(drawn))
                    {
                        g.Clear(Color.White);
                        g.DrawString(n / 10 + " + " + n % 10 + " = ?", font, Brushes.DarkBlue, 4, 4);
                        // Walks all 3600 pixels of the 120×30 canvas by index, with x = i % 120
                        // and y = i / 120, and counts the pixels where MemberTests.Ink gives
                        // different results for the drawn and the served picture.
                        return Enumerable.Range(0, 120 * 30).Count(i => MemberTests.Ink(drawn.GetPixel(i % 120, i / 120)) != MemberTests.Ink(image.GetPixel(i % 120, i / 120)));
                    }
                }).Select(n => n / 10 + n % 10).First();
            }
        }

        /// <summary>Opens the captcha frame and answers the drawn sum.</summary>
        private static void PassCaptcha(Site site, int secKillID)
        {
            // Checks that the frame offers the captcha image before the picture is fetched and
            // answered; any answer other than "ok" fails the test.
            Assert.Contains("id=\"calImage\"", site.Get("Promotion/SecKillListNoLogin.aspx?sid=" + secKillID + "&prid=" + Phone));
            Assert.Equal("ok", Answer(site, Sum(site)));
        }

        /// <summary>set=addsec of the phone; the cart page, with the refusal if any.</summary>
        private static string AddSecKill(Site site, int secKillID)
        {
            // A 302 means the item was accepted, so the cart page is fetched and returned; any
            // other status returns the response body itself, which holds the refusal text.
            HttpResponseMessage response = site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=addsec&id=" + Phone + "&secKillId=" + secKillID);
            return response.StatusCode == HttpStatusCode.Found ? site.Get("Product/ShoppingCart.aspx") : response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void PromotionPageShowsItsTitleHeaderAndProductsByCategory()
        {
            using (Site site = new Site())
            {
                // Promotion 1341 renders with its page title, heading, notice, category links and
                // product tiles.
                string html = site.Get("ArticlePage/Promotions.aspx?ptID=1341");

                Assert.Contains("中秋献礼 - ElroVia 网上超市", html);
                Assert.Contains("<h2 class=\"promotion-head\">中秋献礼 月圆好礼</h2>", html);
                Assert.Contains("<p>活动时间以页面公布为准。</p>", html);
                Assert.Contains("<a href=\"/Product/index.aspx?cID=3\">休闲零食</a>", html);
                Assert.Contains("<li style=\"width:188px\">", html);

                // An unknown promotion ID gets an alert script that sends the browser home, while
                // promotion 1317 redirects to the sec-kill page instead.
                Assert.Contains("alert('促销活动已取消!谢谢');window.location.href='/'", site.Get("ArticlePage/Promotions.aspx?ptID=999"));
                Assert.Equal("/Promotion/PromotionSecKill.aspx", Location(site, "ArticlePage/Promotions.aspx?ptID=1317"));
            }
        }

        [Fact]
        public void CcbPageListsOnlyProductsWithACardPrice()
        {
            using (Site site = new Site())
            {
                string html = site.Get("ArticlePage/ccbPromotion.aspx");

                Assert.Contains("龙卡信用卡超仟家特惠 - ElroVia", html);
                Assert.Contains("龙卡价 <span class=\"price ccb-price\">￥59.90</span>", html);
                // Product 107 must not appear, because only products with a card price are listed.
                Assert.DoesNotContain("productID=107", html);
            }
        }

        [Fact]
        public void RunningSaleCountsDownToItsEndAndSellsItsGroups()
        {
            using (Site site = new Site())
            {
                // Both pages are expected to render the same running sale, with its countdown to
                // the end, its group heading, its limit text and an add-to-cart link for product
                // 111.
                foreach (string page in new[] { "ArticlePage/HalfDay.aspx", "Promotion/OneAnniversary.aspx" })
                {
                    string html = site.Get(page);
                    Assert.Contains("距结束", html);
                    Assert.Contains("<h3>8元专区</h3>", html);
                    Assert.Contains("限量100件，每单限购2件", html);
                    Assert.Contains("<a class=\"add-cart\" href=\"/Product/ShoppingCart.aspx?set=add&amp;id=111\">立即抢购</a>", html);
                }
                string home = site.Get("/");
                Assert.Contains("距结束：<span id=\"panicCountdown\"", home);
                // Singleline lets . span newlines, and the lazy .*? stops at the first </ul>, so
                // only the panic-buy list is searched for product 101 and its price.
                string panicBuy = Regex.Match(home, "id=\"panicBuy\".*?</ul>", RegexOptions.Singleline).Value;
                Assert.Contains("productID=101", panicBuy);
                Assert.Contains("<span class=\"price\">￥1.00</span>", panicBuy);
            }
        }

        [Fact]
        public void PanicBuyNotYetStartedCountsDownToItsStartWithoutSelling()
        {
            using (Site site = new Site())
            {
                // Relies on activity 2 starting in the future; the finally block of the next test
                // restores that window after it runs.
                string html = site.Get("ArticlePage/Panicbuy.aspx");

                Assert.Contains("<h2>整点抢购</h2>", html);
                Assert.Contains("距开始", html);
                Assert.Contains("即将开抢", html);
                Assert.DoesNotContain("set=add&amp;id=106", html);
            }
        }

        [Fact]
        public void RunningPanicBuyKeepsItsPriceAndLimitFromCartToOrder()
        {
            // Moves activity 2 into a window that is running now; the finally block moves it to
            // start one day ahead, so other tests see a panic buy that has not started.
            DbHelper.Execute("UPDATE SaleActivity SET StartDate = NOW() - INTERVAL 1 HOUR, EndDate = NOW() + INTERVAL 1 HOUR WHERE ActivityID = 2");
            try
            {
                using (Site site = new Site())
                {
                    site.SignInNewMember();
                    // Takes the add link as rendered on the page, without its leading slash;
                    // HtmlDecode turns &amp; back into & before the link is requested.
                    string link = Regex.Match(site.Get("ArticlePage/Panicbuy.aspx"), "href=\"/(Product/ShoppingCart.aspx\\?set=add&amp;id=106)\">立即抢购</a>").Groups[1].Value;
                    Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, WebUtility.HtmlDecode(link)).StatusCode);
                    Assert.Contains("id=\"cartTotal\">￥29.90<", site.Get("Product/ShoppingCart.aspx"));
                    // A second unit of product 106 is refused because the per-order limit is 1, so
                    // the cart still holds the single unit at 29.90.
                    Assert.Equal("[金龙鱼东北大米]为秒杀促销商品，每单限购1件商品",
                        Error(() => site.Call("ShopCartWebService", "AddShopCartProduct", new { productID = 106, num = 1 })));

                    int orderID = Order(site, Address(site, 30101));
                    Assert.Equal("29.90|1|29.90", Row("SELECT UnitPrice, Quantity, Amount FROM OrderDetail WHERE OrderID = @p0", orderID));
                    // The order keeps the panic price on its line and also records the promotion's
                    // amount and quantity in OrderPromotion.
                    Assert.Equal("10.00|1", Row("SELECT PromotionAmount, PromotionQuantity FROM OrderPromotion WHERE OrderID = @p0", orderID));
                }
            }
            finally
            {
                DbHelper.Execute("UPDATE SaleActivity SET StartDate = NOW() + INTERVAL 1 DAY, EndDate = NOW() + INTERVAL 2 DAY WHERE ActivityID = 2");
            }
        }

        [Theory]
        [InlineData("Promotion/MidAutumn.aspx", "/ArticlePage/Promotions.aspx?ptID=1341", "MidAutumn1341")]
        [InlineData("Promotion/SPDB.aspx", "/ArticlePage/Promotions.aspx?ptID=1350", "SPDB1350")]
        public void LandingPageWritesTheCpsCookieThenShowsItsPromotion(string page, string target, string source)
        {
            using (Site site = new Site())
            {
                Assert.Equal(target, Location(site, page));
                // The trailing & in the expected prefix requires more fields to follow
                // SourceUserID in the CPSinfo cookie.
                Assert.StartsWith("PartnerID=666888&SourceUserID=" + source + "&", site.Cookies.GetCookies(new Uri(Site.Url))["CPSinfo"].Value);
                Assert.Contains("<h2 class=\"promotion-head\">", site.Get(target));
            }
        }

        [Fact]
        public void GroupBuyPageShowsTheDealOtherDealsAndRecommendations()
        {
            using (Site site = new Site())
            {
                string html = site.Get("GroupBuy/TuanGou.aspx?GroupID=1");

                Assert.Contains("<h2>伊利纯牛奶整箱团购 限时抢</h2>", html);
                Assert.Contains("团购价：<span class=\"price\">￥49.90</span>", html);
                Assert.Contains("<a href=\"/GroupBuy/TuanGou.aspx?GroupID=2\">金领冠婴儿奶粉团购</a>", html);
                Assert.Contains("<li><a href=\"/Product/ProductDetail.aspx?productID=104\">", html);
                // Without a GroupID the page falls back to group 1, and an unknown GroupID
                // redirects home.
                Assert.Contains("id=\"groupBuy\" data-group-id=\"1\"", site.Get("GroupBuy/TuanGou.aspx"));
                Assert.Equal("/", Location(site, "GroupBuy/TuanGou.aspx?GroupID=999"));
            }
        }

        [Fact]
        public void AreaDealIsShownInItsAreaAndCountsUnitsOfOrdersNotCancelled()
        {
            // Inserts a deal for the phone that is running now and limited to area 2; the finally
            // block deletes the deal, but the order placed during the test is left in place.
            int deal = DbHelper.Insert("INSERT INTO GroupBuy (GroupTitle, ProductID, MarketPrice, SalePrice, StartDate, EndDate, Area) "
                + "VALUES ('手机团购', @p0, 1299, 999, NOW() - INTERVAL 1 HOUR, NOW() + INTERVAL 1 DAY, 2)", Phone);
            try
            {
                using (Site site = new Site())
                {
                    site.SignInNewMember();
                    // Before any area is chosen the area-2 deal redirects home; UserArea.ashx then
                    // sets area 2 for this session, and the deal page shows.
                    Assert.Equal("/", Location(site, "GroupBuy/TuanGou.aspx?GroupID=" + deal));
                    site.Send(HttpMethod.Get, "Users/UserArea.ashx?areaID=2&areaName=" + Uri.EscapeDataString("江浙沪地区"));
                    Assert.Contains("<h2>手机团购</h2>", site.Get("GroupBuy/TuanGou.aspx?GroupID=" + deal));

                    Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add&id=" + Phone + "&num=2").StatusCode);
                    int orderID = Order(site, Address(site, 30101));
                    // Two units in one order count as 2 sold, because the count is in units rather
                    // than orders.
                    Assert.Equal(2, site.Call("GroupBuyWebService", "GetGroupBuyNum", new { groupID = deal }));
                    Assert.Contains("已有 <span id=\"groupBuyNum\">2</span> 件售出", site.Get("GroupBuy/TuanGou.aspx?GroupID=" + deal));

                    Assert.Equal(1, site.Call("OrderWebService", "CancelOrder", new { orderID = orderID }));
                    // Cancelling the order (the service returns 1) drops the count back to 0, so
                    // cancelled orders are not counted.
                    Assert.Equal(0, site.Call("GroupBuyWebService", "GetGroupBuyNum", new { groupID = deal }));
                }
            }
            finally
            {
                DbHelper.Execute("DELETE FROM GroupBuy WHERE GroupID = @p0", deal);
            }
        }

        [Fact]
        public void GroupBuyServiceValidatesGroupCodes()
        {
            using (Site site = new Site())
            {
                Assert.Equal("5|1", GroupCode(site, "GP1002"));
                Assert.Equal("0|0", GroupCode(site, "NOPE"));

                // The service takes a comma-separated list; a trailing empty entry still yields
                // null, while an unknown entry names the code in upper case in the refusal.
                Assert.Null(site.Call("GroupBuyWebService", "ValidatePromotionCode", new { code = "gp1002," }));
                Assert.Equal("优惠码【NOPE】不可用!", site.Call("GroupBuyWebService", "ValidatePromotionCode", new { code = "gp1002,nope" }));
                Assert.Equal("GP1002", site.Call("GroupBuyWebService", "GetGroupCode", new { code = "GP1002", groupID = 1 }));
            }
        }

        [Fact]
        public void ShopperOrdersAGroupPurchaseWithAVoucherCode()
        {
            using (Site site = new Site())
            {
                int userID = site.SignInNewMember();
                Assert.Contains("id=\"gpasOrder\"", site.Get("GroupBuy/TuanGou.aspx?GroupID=1"));
                int beijing = Address(site, 10101);

                Assert.Equal(41.60m, site.Call("OrderWebService", "ValidGpasVoucherCode", new { groupPurchaseID = 1, code = "GP1001" }));
                // EMS: 20.00 for the first kg and 5.00 a kg started of the other 2.72 kg (3 tissues of 1.1 kg, 2 toothpastes of 0.21 kg)
                Assert.Equal(35.00m, site.Call("OrderWebService", "ValidGpasAddressArea", new { groupPurchaseID = 1, addressId = beijing }));
                int orderID = GroupOrder(site, "GP1001", beijing);

                // Expected columns, in order: user, order type 2, status 1, payment status 0,
                // total 49.90, paid 0.00, weight 3.72 kg, delivery 13 and freight 35.00.
                Assert.Equal(userID + "|2|1|0|49.90|0.00|3.72|13|35.00", Row("SELECT OrderUser, OrderType, OrderStatus, PaymentStatus, TotalAmount, PayAmount, "
                    + "TotalWeight, DeliverID, DeliverAmount FROM Orders WHERE OrderID = @p0", orderID));
                Assert.Equal("108:3:59.70,111:2:31.80", string.Join(",", DbHelper.GetTable("SELECT ProductID, Quantity, Amount FROM OrderDetail WHERE OrderID = @p0 "
                    + "ORDER BY ProductID", orderID).Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2])));
                // Ordering marks the voucher as used by storing the order ID against it.
                Assert.Equal(orderID.ToString(), Row("SELECT OrderID FROM GroupPurchaseCode WHERE VoucherCode = 'GP1001'"));
                // The & after the ID in the LIKE pattern keeps, for example, order 12 from
                // matching a row for order 123.
                Assert.Equal("OrderID=" + orderID + "&UserID=" + userID, Row("SELECT KeyData FROM MailQueue WHERE KeyData LIKE @p0", "OrderID=" + orderID + "&%"));

                // A used code reports 0 remaining but still names group 1, and a second order with
                // it is refused.
                Assert.Equal("0|1", GroupCode(site, "GP1001"));
                Assert.Equal("无效团购优惠码【GP1001】", Error(() => GroupOrder(site, "GP1001", beijing)));
            }
        }

        [Fact]
        public void GroupPurchaseRefusesABadCodeAnUnknownPurchaseAndAnAddressOutsideItsArea()
        {
            using (Site site = new Site())
            {
                site.SignInNewMember();
                int shanghai = Address(site, 20101);

                Assert.Equal("无效团购优惠码【BAD】", Error(() => site.Call("OrderWebService", "ValidGpasVoucherCode", new { groupPurchaseID = 1, code = "BAD" })));
                // Group purchase 9 is refused as an invalid request even though GP1003 itself is a
                // valid code.
                Assert.Equal("无效的团购请求！", Error(() => site.Call("OrderWebService", "ValidGpasVoucherCode", new { groupPurchaseID = 9, code = "GP1003" })));
                Assert.Equal("该送货地址不支持本次团购！", Error(() => site.Call("OrderWebService", "ValidGpasAddressArea", new { groupPurchaseID = 1, addressId = shanghai })));
                Assert.Equal("该送货地址不支持本次团购！", Error(() => GroupOrder(site, "GP1003", shanghai)));
                Assert.Equal("无效团购优惠码【BAD】", Error(() => GroupOrder(site, "BAD", Address(site, 10102))));
                // The refused orders leave GP1003 unused, with OrderID still 0.
                Assert.Equal("0", Row("SELECT OrderID FROM GroupPurchaseCode WHERE VoucherCode = 'GP1003'"));
            }
        }

        [Theory]
        [InlineData(0, "urlset", "loc")]
        [InlineData(1, "urlset", "loc")]
        [InlineData(360, "data", "goods_url")]
        [InlineData(800, "urlset", "identifier")]
        [InlineData(57, "urlset", "identifier")]
        public void GroupBuyFeedIsWellFormedXml(int type, string root, string dealElement)
        {
            using (Site site = new Site())
            {
                HttpResponseMessage response = site.Send(HttpMethod.Get, "GroupBuy/tuangou_API.aspx?type=" + type);
                Assert.Equal("text/xml", response.Content.Headers.ContentType.MediaType);
                XmlDocument feed = new XmlDocument();
                feed.LoadXml(response.Content.ReadAsStringAsync().Result);

                Assert.Equal(root, feed.DocumentElement.Name);
                string[] deals = feed.GetElementsByTagName(dealElement).Cast<XmlElement>().Select(e => e.InnerText).ToArray();
                // Depending on the feed type, a deal is identified either by a URL ending in
                // GroupID=n or by the bare ID, so both forms are accepted.
                Assert.Contains(deals, d => d.EndsWith("GroupID=1") || d == "1");
                Assert.Contains(deals, d => d.EndsWith("GroupID=2") || d == "2");
                Assert.Contains("金领冠婴儿奶粉团购", feed.OuterXml);
            }
        }

        [Fact]
        public void SecKillPageAndFrameTellWhetherTheSecKillRuns()
        {
            using (Site site = new Site())
            {
                Assert.Contains("data-product-id=\"21223\" data-seckill-id=\"1\"", site.Get("Promotion/PromotionSecKill.aspx"));
                // Sec-kill 1 is open for the phone; product 101 under the same sec-kill gets the
                // sold-out text.
                Assert.Equal("ok", site.Call("SecKillWebService", "CheckSecKill", new { productId = Phone, secKillId = 1 }));
                Assert.Equal("商品已经被秒了，明天再来试试您的手气吧！", site.Call("SecKillWebService", "CheckSecKill", new { productId = 101, secKillId = 1 }));

                // A frame request without prid shows an error, and an unknown sec-kill reads as
                // sold out.
                Assert.Contains("出错了，请刷新页面重试！", site.Get("Promotion/SecKillListNoLogin.aspx?sid=1"));
                Assert.Contains("商品已经秒杀完了", site.Get("Promotion/SecKillListNoLogin.aspx?sid=999&prid=" + Phone));
                // No captcha picture has been loaded in this session, so even a plausible answer
                // fails.
                Assert.Equal("fail", Answer(site, 2));
            }
        }

        [Fact]
        public void ShopperSecKillsThePhoneThroughToAnOrderOnlyOnce()
        {
            using (Site site = new Site())
            {
                int userID = site.SignInNewMember();
                int address = Address(site, 30101);
                Assert.Contains("id=\"calImage\"", site.Get("Promotion/SecKillListNoLogin.aspx?sid=1&prid=" + Phone));
                // Adding to the cart before the captcha is passed is refused and the shopper is
                // sent back to the sec-kill page.
                Assert.Contains("请您返回秒杀页面重新提交", AddSecKill(site, 1));
                int sum = Sum(site);
                Assert.Equal("fail", Answer(site, sum + 1));
                // a wrong answer spends the sum
                Assert.Equal("fail", Answer(site, sum));
                Assert.Contains("请您返回秒杀页面重新提交", AddSecKill(site, 1));
                // Loads a fresh picture and answers it correctly, which opens the cart to the
                // sec-kill item.
                PassCaptcha(site, 1);
                string cart = AddSecKill(site, 1);
                Assert.DoesNotContain("cart-error", cart);
                Assert.Contains("id=\"cartTotal\">￥1.00<", cart);
                // two units cost two sec-kill prices, as the order's line would
                Assert.Contains("合计：<span class=\"price\">￥2.00</span>", (string)site.Call("ShopCartWebService", "UpdateTopProductNum", new { productID = Phone, num = 2 }));

                string confirm = site.Get("Product/ConfirmOrder.aspx");
                // The confirm page offers only payment type 11 and no promotion code field for a
                // sec-kill cart.
                Assert.Contains("name=\"paymentType\" value=\"11\"", confirm);
                Assert.DoesNotContain("name=\"paymentType\" value=\"1\"", confirm);
                Assert.DoesNotContain("id=\"promotionCode\"", confirm);
                using (Site other = new Site())
                {
                    // Copies every cookie except the session cookie into a second client; that
                    // client is redirected home from the confirm page, which shows the sec-kill
                    // checkout depends on the server session.
                    foreach (Cookie cookie in site.Cookies.GetCookies(new Uri(Site.Url)))
                    {
                        if (cookie.Name != "ASP.NET_SessionId")
                        {
                            other.Cookies.Add(new Uri(Site.Url), new Cookie(cookie.Name, cookie.Value));
                        }
                    }
                    Assert.Equal("/", Location(other, "Product/ConfirmOrder.aspx"));
                }

                int orderID = Order(site, address);
                // The order is linked to sec-kill 1 and this shopper through OrderSecKill, with a
                // total of 1.00.
                Assert.Equal("1.00|" + userID, Row("SELECT o.TotalAmount, r.UserID FROM Orders o JOIN OrderSecKill r ON r.OrderID = o.OrderID AND r.SecKillID = 1 "
                    + "WHERE o.OrderID = @p0", orderID));

                // Adding to the cart again still succeeds, but a second order by the same shopper
                // is refused.
                Assert.DoesNotContain("cart-error", AddSecKill(site, 1));
                Assert.Equal("对不起，你已经参加过此次的秒杀活动!", Error(() => Order(site, address)));
            }
        }

        [Fact]
        public void SecKillSoldOutRefusesTheOtherShoppers()
        {
            // A sec-kill with a total of 1 unit, running now; the finally block deletes it.
            int secKill = DbHelper.Insert("INSERT INTO SecKill (ProductID, SecKillPrice, TotalQty, DailyQty, StartDate, EndDate) "
                + "VALUES (@p0, 2.00, 1, 5, NOW() - INTERVAL 1 HOUR, NOW() + INTERVAL 1 DAY)", Phone);
            try
            {
                using (Site first = new Site())
                using (Site second = new Site())
                {
                    // Both shoppers pass the captcha and hold the item in their carts at 2.00
                    // before either one orders.
                    foreach (Site site in new[] { first, second })
                    {
                        site.SignInNewMember();
                        PassCaptcha(site, secKill);
                        Assert.Contains("id=\"cartTotal\">￥2.00<", AddSecKill(site, secKill));
                    }
                    // The first order takes the only unit, so the second shopper is refused at
                    // ordering, by the service check, on the frame and when adding to the cart.
                    Order(first, Address(first, 30101));

                    Assert.Equal("您购买的秒杀商品已经秒杀完了!", Error(() => Order(second, Address(second, 30101))));
                    Assert.Equal("商品已经被秒了，明天再来试试您的手气吧！", second.Call("SecKillWebService", "CheckSecKill", new { productId = Phone, secKillId = secKill }));
                    Assert.Contains("商品已经秒杀完了", second.Get("Promotion/SecKillListNoLogin.aspx?sid=" + secKill + "&prid=" + Phone));
                    Assert.Contains("您添加的商品已经被秒杀了", AddSecKill(second, secKill));
                }
            }
            finally
            {
                DbHelper.Execute("DELETE FROM SecKill WHERE SecKillID = @p0", secKill);
            }
        }
    }
}
