/*
 * Checks catalogue pages by fetching them through a Site and finding text in the HTML. The text is
 * often looked for inside one region cut out by Section or ProductList, so a match elsewhere on
 * the page cannot pass. Browse history is set by writing the Browse cookie before a request. Tests
 * that need particular rows insert them with DbHelper first, and two of them delete those rows in
 * a finally block. Others call ProductModule, ArticleModule or the web services directly to check
 * the rules the pages use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The catalogue: browse, product detail, search, comments, news and feeds.</summary>
    public class CatalogueTests
    {
        /// <summary>
        /// Cuts the page from the productList element to its end. If the element is missing,
        /// IndexOf returns -1 and Substring throws.
        /// </summary>
        private static string ProductList(string html)
        {
            return html.Substring(html.IndexOf("id=\"productList\""));
        }

        /// <summary>
        /// Returns the text from the element with the given id up to the first closing div after
        /// it, so anything past a nested div's end is left out. A missing id throws, as in
        /// ProductList.
        /// </summary>
        private static string Section(string html, string id)
        {
            int start = html.IndexOf("id=\"" + id + "\"");
            return html.Substring(start, html.IndexOf("</div>", start) - start);
        }

        /// <summary>
        /// The Browse cookie holds comma-ended ids such as "106,", escaped for the cookie value.
        /// </summary>
        private static void Browsed(Site site, string ids)
        {
            site.Cookies.Add(new Uri(Site.Url), new Cookie("Browse", Uri.EscapeDataString(ids)));
        }

        [Fact]
        public void CategoryPageShowsChildrenRecommendationsBrandsAndComments()
        {
            using (Site site = new Site())
            {
                // Category 5 lists child category 31 in its categoryList block and counts 3
                // products.
                string html = site.Get("Product/index.aspx?cID=5");
                Assert.Contains("饮料冲调 - ElroVia 网上超市", html);
                Assert.Contains("cID=31\">牛奶乳品</a>", Section(html, "categoryList"));
                Assert.Contains("brandID=1\">康师傅</a>", html);
                Assert.Contains("共 3 个商品", html);

                // For category 1, brands are read from the whole page and comments from its
                // comments block.
                string top = site.Get("Product/index.aspx?cID=1");
                Assert.Contains("brandID=3\">金龙鱼</a>", top);
                Assert.Contains("面饼劲道", Section(top, "comments"));
                Assert.Contains("奶味很正", Section(top, "comments"));
            }
        }

        [Fact]
        public void CategorySortsPagesAndFiltersByBrand()
        {
            using (Site site = new Site())
            {
                // sort=21 with pageSize=2 puts two products on page one and leaves the third for
                // page two, which is reached through the pageID=2 link.
                string first = ProductList(site.Get("Product/index.aspx?cID=5&sort=21&pageSize=2"));
                Assert.True(first.IndexOf("伊利纯牛奶") < first.IndexOf("伊利优酸乳"));
                Assert.DoesNotContain("康师傅冰红茶", first);
                Assert.Contains("pageID=2\">2</a>", first);
                Assert.Contains("康师傅冰红茶", ProductList(site.Get("Product/index.aspx?cID=5&sort=21&pageSize=2&pageID=2")));


                // brandID=2 narrows category 5 from 3 products to 2.
                string brand = site.Get("Product/index.aspx?cID=5&brandID=2");
                Assert.Contains("共 2 个商品", brand);
                Assert.DoesNotContain("康师傅冰红茶", ProductList(brand));
            }
        }

        [Fact]
        public void ProductListRuleFiltersSortsAndCutsThePage()
        {
            // Brand 7 holds products 1, 3 and 4, priced 5, 7 and 6.
            List<ProductListItem> list = new List<ProductListItem>
            {
                new ProductListItem { ProductID = 1, BrandID = 7, SalePrice = 5m },
                new ProductListItem { ProductID = 2, BrandID = 8, SalePrice = 9m },
                new ProductListItem { ProductID = 3, BrandID = 7, SalePrice = 7m },
                new ProductListItem { ProductID = 4, BrandID = 7, SalePrice = 6m }
            };
            ProductModule module = new ProductModule();
            int total;

            // Sort 21 with brand 7 orders by price from high to low, giving 3 (7), 4 (6), 1 (5),
            // so page 1 of size 2 is [3, 4]. The total counts all three filtered items.
            Assert.Equal(new[] { 3, 4 }, module.GetProductList(list, 1, 2, out total, "21", 7).Select(p => p.ProductID));
            Assert.Equal(3, total);
            // Sort 20 orders from low to high, giving 1, 4, 3, so page 2 of size 2 holds only 3.
            Assert.Equal(new[] { 3 }, module.GetProductList(list, 2, 2, out total, "20", 7).Select(p => p.ProductID));
            // Without a brand all four items stay, and sort 31 gives the ids from high to low: 4,
            // 3, 2, 1.
            Assert.Equal(new[] { 4, 3, 2, 1 }, module.GetProductList(list, 1, 10, out total, "31").Select(p => p.ProductID));
            Assert.Equal(4, total);
        }

        [Fact]
        public void ChannelShowsNavigationBlocksAndBrowseHistory()
        {
            using (Site site = new Site())
            {
                // With a history of only 106, product 106 must show in the browseHistory block of
                // the channel page.
                Browsed(site, "106,");
                string html = site.Get("Product/Channel.aspx?cID=1");

                Assert.Contains("cID=31\">牛奶乳品</a>", Section(html, "navigation"));
                string hot = Section(html, "recommend");
                // The recommend block must list the two products in this order.
                Assert.True(hot.IndexOf("金龙鱼黄金比例食用调和油") < hot.IndexOf("金龙鱼东北大米"));
                Assert.Contains("金龙鱼东北大米", Section(html, "browseHistory"));
            }
        }

        [Fact]
        public void BrandsAndCategoriesAreListedAndABrandIsBrowsed()
        {
            using (Site site = new Site())
            {
                string brands = site.Get("ListPage/BrandList.aspx");
                // Brands are grouped under letter anchors, and the check reads from the letterJ
                // anchor onward.
                string letterJ = brands.Substring(brands.IndexOf("id=\"letterJ\""));
                Assert.Contains("bID=3\">金龙鱼</a>", letterJ);
                Assert.Contains("bID=6\">佳洁士</a>", letterJ);

                // Brand 2 has 3 products, and its category link cid=265 narrows the list to 1.
                string brand = site.Get("Product/BrandDetail.aspx?bID=2");
                Assert.Contains("共 3 个商品", brand);
                Assert.Contains("cid=265\">婴儿奶粉</a>", brand);
                Assert.Contains("共 1 个商品", site.Get("Product/BrandDetail.aspx?bID=2&cid=265"));

                string categories = site.Get("ListPage/CategoryList.aspx");
                Assert.Contains("cID=5\">饮料冲调</a>", categories);
                Assert.Contains("cID=31\">牛奶乳品</a>", categories);
            }
        }

        [Fact]
        public void ProductDetailShowsBundlesCommentsFreeShippingAndHistory()
        {
            using (Site site = new Site())
            {
                // With a history of 105 and 101 while viewing 101, the history block still shows
                // 105.
                Browsed(site, "105,101,");
                string html = site.Get("Product/ProductDetail.aspx?productID=101");

                Assert.Contains("康师傅红烧牛肉面,经典口味 5连包,休闲零食", html);
                Assert.Contains("早餐组合", html);
                // The bundle on 101 shows its single-buy price of 80.90 beside the bundle price of
                // 72.90.
                Assert.Contains("单买价：￥80.90", html);
                Assert.Contains("￥72.90", html);
                Assert.Contains("面饼劲道", html);
                Assert.Contains("4分：1人 (100%)", html);
                Assert.Contains("金龙鱼黄金比例食用调和油", Section(html, "browseHistory"));
                // Product 112 ships free to the listed cities, and 106 shows no free-shipping
                // text.
                Assert.Contains("配送：北京市,上海市 免运费", site.Get("Product/ProductDetail.aspx?productID=112"));
                Assert.DoesNotContain("免运费", site.Get("Product/ProductDetail.aspx?productID=106"));

                // The service result is a dictionary whose pList is an ArrayList. Asking for
                // category 31 while viewing 103 leaves 104 as the single product.
                var same = (System.Collections.ArrayList)((Dictionary<string, object>)site.Call("ProductWebService", "GetSameCategoryProduct",
                    new { categoryID = 31, size = 5, productID = 103 }))["pList"];
                Assert.Equal(104, ((Dictionary<string, object>)same.Cast<object>().Single())["productID"]);
            }
        }

        [Fact]
        public void ProductInARunningGroupBuyMovesToItAndAnUnknownOneGoesHome()
        {
            // One group buy is running on 209 and one ended yesterday on 208, and both rows are
            // deleted in finally.
            int running = DbHelper.Insert("INSERT INTO GroupBuy (GroupTitle, ProductID, MarketPrice, SalePrice, StartDate, EndDate) VALUES ('测试团购', 209, 78, 39, NOW() - INTERVAL 1 HOUR, NOW() + INTERVAL 1 DAY)");
            int ended = DbHelper.Insert("INSERT INTO GroupBuy (GroupTitle, ProductID, StartDate, EndDate) VALUES ('过期团购', 208, NOW() - INTERVAL 2 DAY, NOW() - INTERVAL 1 DAY)");
            try
            {
                using (Site site = new Site())
                {
                    // A product in a running group buy answers 301 to that group buy's page.
                    // Product 208, whose buy has ended, opens normally.
                    HttpResponseMessage moved = site.Send(HttpMethod.Get, "Product/ProductDetail.aspx?productID=209");
                    Assert.Equal(HttpStatusCode.MovedPermanently, moved.StatusCode);
                    Assert.Equal("/GroupBuy/TuanGou.aspx?GroupID=" + running, moved.Headers.Location.OriginalString);
                    Assert.Contains("中国电信充值 50元", site.Get("Product/ProductDetail.aspx?productID=208"));

                    // An unknown product redirects with 302 to the home page.
                    HttpResponseMessage unknown = site.Send(HttpMethod.Get, "Product/ProductDetail.aspx?productID=999999");
                    Assert.Equal(HttpStatusCode.Found, unknown.StatusCode);
                    Assert.Equal("/Default.aspx", unknown.Headers.Location.OriginalString);
                }
            }
            finally
            {
                DbHelper.Execute("DELETE FROM GroupBuy WHERE GroupID IN (@p0, @p1)", running, ended);
            }
        }

        [Fact]
        public void MemberCommentsOnlyOnceAfterAPurchaseWithinAMonth()
        {
            using (Site site = new Site())
            {
                // A visitor sees a login prompt, while a signed-in member's id is written into the
                // page.
                Assert.Contains("登录</a>，购买过该商品的会员才能发表评论", site.Get("Product/Comment.aspx?productID=105"));
                int userID = site.SignInNewMember();
                Assert.Contains("data-user-id=\"" + userID + "\"", site.Get("Product/Comment.aspx?productID=105"));
                // ValidateIsBuy must answer 0 with no order or a 40-day-old order, 1 with an order
                // from 2 days ago, and 0 again after a comment.
                Func<Site, object> validate = s => s.Call("ProductWebService", "ValidateIsBuy", new { productID = 105, userID });
                Assert.Equal(0, validate(site));
                // The 40-day-old order of 105 still gives 0, while the 2-day-old order below gives
                // 1.
                int old = DbHelper.Insert("INSERT INTO Orders (OrderUser, OrderTime) VALUES (@p0, NOW() - INTERVAL 40 DAY)", userID);
                DbHelper.Execute("INSERT INTO OrderDetail (OrderID, ProductID, Quantity) VALUES (@p0, 105, 1)", old);
                Assert.Equal(0, validate(site));

                int order = DbHelper.Insert("INSERT INTO Orders (OrderUser, OrderTime) VALUES (@p0, NOW() - INTERVAL 2 DAY)", userID);
                DbHelper.Execute("INSERT INTO OrderDetail (OrderID, ProductID, Quantity) VALUES (@p0, 105, 1)", order);
                Assert.Equal(1, validate(site));

                // the comment is the signed-in member's, whatever id and name the call names
                string title = "好油" + Guid.NewGuid().ToString("N").Substring(0, 8);
                // AddProductComment answers 1, and ValidateIsBuy then drops back to 0, so the
                // member can comment only once.
                Assert.Equal(1, site.Call("ProductWebService", "AddProductComment", new
                {
                    productID = 105, rankRate = 5, CommentTitle = title, CommentContent = "炒菜很香",
                    UserID = userID + 1, UserName = Uri.EscapeDataString("买油的人"), ReplyID = 0
                }));
                Assert.Equal(0, validate(site));
                string detail = site.Get("Product/ProductDetail.aspx?productID=105");
                Assert.Contains(title, detail);
                // The stored UserID and UserName must equal the member's own UserInfo values,
                // joined as id|name.
                Assert.Equal(userID + "|" + DbHelper.Scalar("SELECT UserName FROM UserInfo WHERE UserID = @p0", userID),
                    string.Join("|", DbHelper.GetRow("SELECT UserID, UserName FROM ProductComment WHERE CommentTitle = @p0", title).ItemArray));
            }
        }

        [Fact]
        public void AnyoneAsksAQuestion()
        {
            using (Site site = new Site())
            {
                Assert.Contains("商品咨询：<a href=\"/Product/ProductDetail.aspx?productID=105\">", site.Get("Product/Consulting.aspx?productID=105"));
                string content = "保质期多久？" + Guid.NewGuid();
                // A visitor's question is accepted and stored with UserID 10000.
                Assert.Equal(1, site.Call("ProductWebService", "AddProductFeedBack",
                    new { productID = 105, userMail = "q@shop.example", nickName = "顾客", content }));
                Assert.Equal(10000, Convert.ToInt32(DbHelper.Scalar("SELECT UserID FROM ProductFeedBack WHERE Content = @p0", content)));
            }
        }

        [Fact]
        public void SearchFoldsFullWidthSplitsKeywordsAndNarrows()
        {
            using (Site site = new Site())
            {
                // Each keyword is escaped before it is appended, while the extra parameters the
                // tests add after it are appended as they stand.
                Func<string, string> search = query => site.Get("Product/Search.aspx?keyword=" + query);

                // A full-width comma and a full-width space split keywords. The two searches give
                // 2 products and 1 product.
                Assert.Contains("共 2 个商品", search(Uri.EscapeDataString("牛奶，伊利")));
                Assert.Contains("共 1 个商品", search(Uri.EscapeDataString("伊利　奶粉")));
                Assert.Contains("没有找到与“无此商品”相关的商品", search(Uri.EscapeDataString("无此商品")));
                // inKeyword searches within the keyword's results and narrows them to 1.
                Assert.Contains("共 1 个商品", search(Uri.EscapeDataString("伊利") + "&inKeyword=" + Uri.EscapeDataString("优酸")));

                // The bracketed facet counts give products per category and per brand. Picking
                // both shows them as em text and gives 2.
                string facets = search(Uri.EscapeDataString("伊利"));
                Assert.Contains("categoryID=31\">牛奶乳品</a> (2)", facets);
                Assert.Contains("BrandID=2\">伊利</a>(3)", facets);
                string narrowed = search(Uri.EscapeDataString("伊利") + "&categoryID=5&BrandID=2");
                Assert.Contains("<em>伊利</em>", narrowed);
                Assert.Contains("<em>饮料冲调</em>", narrowed);
                Assert.Contains("共 2 个商品", narrowed);

                // A search with no keyword redirects, and the home page links its search to
                // Search.aspx.
                Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, "Product/Search.aspx").StatusCode);
                Assert.Contains("/Product/Search.aspx?keyword=", site.Get("/"));
            }
        }

        [Fact]
        public void NewsHelpLinksAndStaticPagesOpen()
        {
            using (Site site = new Site())
            {
                // The two type-1 news items must appear in this order, and type 2 lists its own
                // item.
                string news = site.Get("ListPage/NewsList.aspx?cid=1");
                Assert.True(news.IndexOf("手机充值业务正式上线") < news.IndexOf("关于春节期间配送安排的公告"));
                Assert.Contains("如何挑选一桶好的食用油", site.Get("ListPage/NewsList.aspx?cid=2"));
                // The detail id is read from the link in the list, and an unknown Nid redirects.
                string id = Regex.Match(news, "Nid=(\\d+)\">手机充值业务正式上线").Groups[1].Value;
                Assert.Contains("即日起可在首页为手机充值话费", site.Get("ListPage/NewsDetail.aspx?Nid=" + id));
                Assert.Equal(HttpStatusCode.Found, site.Send(HttpMethod.Get, "ListPage/NewsDetail.aspx?Nid=999999").StatusCode);

                // The help, links and static pages only need to open with their known text.
                Assert.Contains("订单满99元免运费", site.Get("Help/HelpCenter.aspx?hID=10"));
                string links = site.Get("ListPage/Links.aspx");
                Assert.Contains("alt=\"合作伙伴\"", Section(links, "logoLinks"));
                Assert.Contains(">生鲜频道</a>", Section(links, "textLinks"));
                Assert.Contains("商品预订", site.Get("Product/DestineProduct.aspx"));
                Assert.Contains("周年庆抽奖", site.Get("Promotion/OneAnnPrize.aspx"));
            }
        }

        [Fact]
        public void NewsPagesCountTheWholeType()
        {
            int total;
            // Page 2 of size 3 for type 1: total counts the whole type, and the page holds what is
            // left after the first 3, up to 3. For example, a total of 4 gives 1.
            IList<Article> page = new ArticleModule().GetCategoryList(1, 2, 3, out total);

            Assert.True(total >= 4);
            Assert.Equal(Math.Min(3, total - 3), page.Count);
        }

        [Fact]
        public void PointsShopPagesAndGreetsMembersButAsksVisitorsToLogIn()
        {
            using (Site site = new Site())
            {
                // A visitor sees a login prompt and no points link, and pageSize=2 puts the rest
                // on a second page.
                string html = site.Get("Product/ProductPoint.aspx?pageSize=2");
                Assert.Contains("登录</a>后可用积分兑换商品", html);
                Assert.DoesNotContain("查看我的积分", html);
                Assert.Contains("200 积分", html);
                Assert.Contains("pageID=2\">2</a>", html);
                Assert.Contains("苏泊尔真空保温杯", site.Get("Product/ProductPoint.aspx?pageSize=2&pageID=2"));
                // Once signed in, the member sees the link to their points.
                site.SignInNewMember();
                Assert.Contains("查看我的积分", site.Get("Product/ProductPoint.aspx"));
            }
        }

        [Fact]
        public void EgouFeedIsWellFormedXmlOfTheProducts()
        {
            using (Site site = new Site())
            {
                // The feed is served as text/xml and must parse as XML.
                HttpResponseMessage response = site.Send(HttpMethod.Get, "CPS/egou.ashx");
                Assert.Equal("text/xml", response.Content.Headers.ContentType.MediaType);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response.Content.ReadAsStringAsync().Result);

                // Each product is a urlset node under boot. The 12.50 price of 101 matches the
                // cart's 25.00 for two, and there must be at least 22 nodes.
                XmlNode noodles = doc.SelectSingleNode("/boot/urlset[ident='dalravik_101']");
                Assert.Equal("康师傅红烧牛肉面", noodles["productname"].InnerText);
                Assert.Equal("12.50", noodles["price_1"].InnerText);
                Assert.True(doc.SelectNodes("/boot/urlset").Count >= 22);
            }
        }
    }
}
