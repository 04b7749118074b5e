/*
 * Drives the cart end to end through a Site. Page actions go to the cart page as set= query
 * strings, while the page script and the mini cart go through ShopCartWebService calls. Each test
 * then reads totals, weights, points and messages back out of the returned HTML. Act and Total are
 * the shared helpers, and most tests chain Act calls so that each step builds on the cart left by
 * the step before. Several tests seed their own promotion rows with DbHelper before opening the
 * Site, and the last two call ProductModule directly to check the sale and panic-buy figures that
 * the pages use.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The shopping cart: cart page actions, mini cart, cart web service, gifts, bundles, promotions and codes.</summary>
    [Collection("Product 106's panic buy")]
    public class CartTests
    {
        /// <summary>Runs a set= action of the cart page (it must redirect to the plain cart) and answers the cart page.</summary>
        private static string Act(Site site, string query)
        {
            // A set= action answers with a redirect rather than with the cart, so the helper
            // checks the Found status and the Location and then fetches the cart page with a
            // second request. A page that answers 200 here, as an out-of-stock add does, fails the
            // assertion.
            HttpResponseMessage response = site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?" + query);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/Product/ShoppingCart.aspx", response.Headers.Location.ToString());
            return site.Get("Product/ShoppingCart.aspx");
        }

        /// <summary>
        /// Reads the amount inside the cartTotal element as text such as 91.80, so tests compare
        /// strings. When the element is missing, the match fails and Groups[1].Value is the empty
        /// string, so the comparison fails rather than throws.
        /// </summary>
        private static string Total(string html)
        {
            return Regex.Match(html, "id=\"cartTotal\">￥([0-9.]+)<").Groups[1].Value;
        }

        [Fact]
        public void AddedProductIsListedInCartAndMiniCartOnLaterRequests()
        {
            using (Site site = new Site())
            {
                // Two of product 107 at 45.90 each make the 91.80 total. The later plain GET of
                // the home page still lists the item, so the cart outlives the request that filled
                // it.
                string cart = Act(site, "set=add&id=107&num=2");

                Assert.Contains("蓝月亮深层洁净洗衣液", cart);
                Assert.Contains("data-product-id=\"107\" value=\"2\"", cart);
                Assert.Equal("91.80", Total(cart));
                string home = site.Get("Default.aspx");
                Assert.Contains("<li data-product-id=\"107\">", home);
                Assert.Contains("x 2", home);
            }
        }

        [Fact]
        public void CartPageScriptChangesQuantitiesThroughTheWebService()
        {
            using (Site site = new Site())
            {
                Act(site, "set=add&id=106&num=1");

                // The web service answers the cart detail HTML as a string. Four of product 106 at
                // 39.90 make 159.60.
                string detail = (string)site.Call("ShopCartWebService", "UpdateShopCartProductNum", new { productID = 106, num = 4 });
                Assert.Contains("data-product-id=\"106\" value=\"4\"", detail);
                Assert.Equal("159.60", Total(detail));
                // AddProductNum adds to the quantity rather than setting it: 4 + 1 = 5, and 5 ×
                // 39.90 = 199.50. The total is read from a fresh page load because this call's
                // answer is not checked.
                site.Call("ShopCartWebService", "AddProductNum", new { productID = 106, num = 1 });
                Assert.Equal("199.50", Total(site.Get("Product/ShoppingCart.aspx")));
                // Setting the quantity to zero removes the line, and with the only line gone the
                // page shows the empty-cart message.
                detail = (string)site.Call("ShopCartWebService", "UpdateShopCartProductNum", new { productID = 106, num = 0 });
                Assert.Contains("您的购物车还是空的", detail);
            }
        }

        [Fact]
        public void MiniCartAddsAndDeletesProducts()
        {
            using (Site site = new Site())
            {
                // The mini cart calls answer its markup. Two of 104 at 39.90 show as 79.80.
                string top = (string)site.Call("ShopCartWebService", "AddTopProductNum", new { productID = 104, num = 2 });
                Assert.Contains("<li data-product-id=\"104\">", top);
                Assert.Contains("￥79.80", top);
                // AddTopProductArray adds one of each listed id, so 104 goes from 2 to 3 and 110
                // joins.
                top = (string)site.Call("ShopCartWebService", "AddTopProductArray", new { productsID = new[] { 104, 110 } });
                Assert.Contains("x 3", top);
                Assert.Contains("<li data-product-id=\"110\">", top);
                // After 104 is deleted only 110 remains, so the mini cart total is its 89.00.
                top = (string)site.Call("ShopCartWebService", "DeleteTopProduct", new { productID = 104 });
                Assert.DoesNotContain("data-product-id=\"104\"", top);
                Assert.Contains("￥89.00", top);
                // ClearTopShopCart takes no arguments, which is why an empty anonymous object is
                // passed.
                Assert.DoesNotContain("data-product-id", (string)site.Call("ShopCartWebService", "ClearTopShopCart", new { }));
            }
        }

        [Fact]
        public void DeletingAProductDropsItAndItsChosenGift()
        {
            using (Site site = new Site())
            {
                Act(site, "set=add&id=107&num=1");
                Act(site, "set=add&id=101&num=1");
                // Gift 1 is chosen for product 107 through gpid, so deleting 107 must also clear
                // that choice.
                Act(site, "set=add_gift&id=1&gpid=107");

                string cart = Act(site, "set=delete&id=107");

                Assert.DoesNotContain("蓝月亮深层洁净洗衣液", cart);
                Assert.Contains("康师傅红烧牛肉面", cart);
                // The gift choice is kept in the shoppingCartGift cookie, and deleting its product
                // leaves the cookie present but empty.
                Assert.Equal(string.Empty, site.Cookies.GetCookies(new Uri(Site.Url))["shoppingCartGift"].Value);
                // adding none deletes
                Assert.Contains("您的购物车还是空的", Act(site, "set=add&id=101&num=0"));
            }
        }

        [Fact]
        public void GiftIsChosenAndDroppedAndWeighsInTheTotal()
        {
            using (Site site = new Site())
            {
                // One of 107 offers gift 1 through an add_gift link that names 107 as gpid. Before
                // the gift is taken, the listed weight is 3.2kg.
                string cart = Act(site, "set=add&id=107&num=1");
                Assert.Contains("赠品：佳洁士全优7效牙膏 x 1", cart);
                Assert.Contains("set=add_gift&amp;id=1&amp;gpid=107", cart);
                Assert.Contains("总重量：3.2kg", cart);

                // Taking the gift raises the weight from 3.2kg to 3.41kg but keeps the 45.90 total
                // of one 107. The gift counts in weight but not in price.
                cart = Act(site, "set=add_gift&id=1&gpid=107");
                Assert.Contains("已选 <a href=\"/Product/ShoppingCart.aspx?set=delete_gift&amp;id=1\">", cart);
                Assert.Contains("总重量：3.41kg", cart);
                Assert.Equal("45.90", Total(cart));

                // Dropping the gift brings back the offer link, so the gift can be taken again.
                cart = Act(site, "set=delete_gift&id=1");
                Assert.Contains("set=add_gift&amp;id=1&amp;gpid=107", cart);
            }
        }

        [Fact]
        public void BundleIsAddedPricedAndRemoved()
        {
            using (Site site = new Site())
            {
                // Bundle 1 costs 72.90 each, so two make 145.80. The bundle name, weight and
                // points are read from the same page.
                string cart = Act(site, "set=add_group&id=1&num=2");
                Assert.Contains("组合：早餐组合", cart);
                Assert.Contains("￥72.90", cart);
                Assert.Equal("145.80", Total(cart));
                Assert.Contains("总重量：14.84kg", cart);
                Assert.Contains("可得积分：144", cart);

                // UpdateShopCartGroupNum sets the bundle count, so one bundle gives 72.90.
                string detail = (string)site.Call("ShopCartWebService", "UpdateShopCartGroupNum", new { groupID = 1, num = 1 });
                Assert.Equal("72.90", Total(detail));

                cart = Act(site, "set=delete_group&id=1");
                Assert.DoesNotContain("早餐组合", cart);
                Assert.Contains("您的购物车还是空的", cart);
                // A second add_group with num=0 removes the bundle just added, the same way num=0
                // works for a plain add.
                Act(site, "set=add_group&id=1&num=1");
                Assert.Contains("您的购物车还是空的", Act(site, "set=add_group&id=1&num=0"));
            }
        }

        [Fact]
        public void OrderLevelGiftIsOfferedFromItsAmountTakenAndDropped()
        {
            using (Site site = new Site())
            {
                // One of 109 does not reach the amount of promotion 1. No offer is shown, and
                // taking the promotion anyway has no effect.
                string cart = Act(site, "set=add&id=109&num=1");
                Assert.DoesNotContain("满额换购", cart);
                Assert.DoesNotContain("已换购", Act(site, "set=add_promotion&id=1"));

                // A second 109 makes 278.00, which reaches the amount and brings the offer.
                cart = Act(site, "set=add&id=109&num=1");
                Assert.Contains("换购 苏泊尔真空保温杯 x 1", cart);
                // Taking the offer adds its 1.00 price: 278.00 + 1.00 = 279.00, and the weight
                // includes the gift.
                cart = Act(site, "set=add_promotion&id=1");
                Assert.Contains("已换购", cart);
                Assert.Equal("279.00", Total(cart));
                Assert.Contains("总重量：4.6kg", cart);

                // Dropping the offer returns the total to the 278.00 of the two 109s.
                cart = Act(site, "set=delete_promotion&id=1");
                Assert.DoesNotContain("已换购", cart);
                Assert.Equal("278.00", Total(cart));
            }
        }

        [Fact]
        public void MarkedActionCountsOnlyItsProductsAndNeedsItsCookie()
        {
            // A random mark keeps this action apart from other rows. The action is limited to
            // listed products (ProductInd 'Y'), needs 20 spent on them and gives one of 104, and
            // the next insert lists only 106.
            string mark = Guid.NewGuid().ToString("N");
            int actionID = DbHelper.Insert(
                "INSERT INTO PromotionAction (CategoryID, ActionMark, ProductInd, AllowAmount, SaleAmount, GiftProductID, GiftProductQuantity, StartDate, EndDate) "
                + "VALUES (0, @p0, 'Y', 20, 0, 104, 1, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 1 DAY)", mark);
            DbHelper.Execute("INSERT INTO PromotionActionProduct (PromotionActionID, ProductID) VALUES (@p0, 106)", actionID);
            using (Site site = new Site())
            {
                // Three of 108 come to 35.90, which is over the 20 needed, but 108 is not listed.
                // With 106 added the offer still stays hidden because no PromotionAction cookie is
                // sent.
                Act(site, "set=add&id=108&num=3");
                Assert.DoesNotContain("伊利优酸乳", Act(site, "set=add&id=106&num=1"));

                // Sending the mark in the PromotionAction cookie turns the offer on for the same
                // cart.
                site.Cookies.Add(new Uri(Site.Url), new Cookie("PromotionAction", mark));
                Assert.Contains("换购 伊利优酸乳 x 1", site.Get("Product/ShoppingCart.aspx"));
                // Deleting 106 leaves only 108, whose 35.90 does not count toward the action, so
                // the offer disappears.
                Assert.DoesNotContain("伊利优酸乳", Act(site, "set=delete&id=106"));
            }
        }

        [Fact]
        public void PerOrderSaleAppliesToItsLimitAndToOneProductOfTheCart()
        {
            using (Site site = new Site())
            {
                // The per-order sale on 108 covers two items at 8.00 and prices the third at
                // 19.90: 2 × 8.00 + 19.90 = 35.90.
                string cart = Act(site, "set=add&id=108&num=3");
                Assert.Contains("促销价：￥8.00 X 2<br />原　价：￥19.90 X 1", cart);
                Assert.Equal("35.90", Total(cart));

                // Two of 101 add 25.00, making 35.90 + 25.00 = 60.90. The sale still applies only
                // to 108.
                cart = Act(site, "set=add&id=101&num=2");
                Assert.Contains("￥25.00", cart);
                Assert.Equal("60.90", Total(cart));
                Assert.Contains("可得积分：84", cart);
            }
        }

        [Fact]
        public void PromotionCodeAddsItsProductPaidElsewhereUpToItsQuantity()
        {
            // Both codes are made unique for each run. The first gives two of 105 and the second
            // gives one of 110, and both stay valid for a day.
            string code = "TG" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
            string other = "TG" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
            DbHelper.Execute("INSERT INTO GroupPromotionCode (PromotionCode, ProductID, Quantity, EndDate) VALUES "
                + "(@p0, 105, 2, NOW() + INTERVAL 1 DAY), (@p1, 110, 1, NOW() + INTERVAL 1 DAY)", code, other);
            using (Site site = new Site())
            {
                // A code with no matching row leaves the cart empty.
                Assert.Contains("您的购物车还是空的", Act(site, "set=add_promotioncode&proCode=TG0502"));

                // The code is sent in lower case, so the lookup must ignore case. Its two 105s are
                // paid elsewhere, which makes the cart total 0.00.
                string cart = Act(site, "set=add_promotioncode&proCode=" + code.ToLower());
                Assert.Contains("data-product-id=\"105\" value=\"2\"", cart);
                Assert.Contains("团购网站付款", cart);
                Assert.Equal("0.00", Total(cart));
                // Raising 105 above the code's quantity of 2 through the web service fails with a
                // WebServiceException that carries the page's message.
                WebServiceException error = Assert.Throws<WebServiceException>(() => site.Call("ShopCartWebService", "UpdateShopCartProductNum", new { productID = 105, num = 3 }));
                Assert.Equal("【金龙鱼黄金比例食用调和油】已在您的购物车中，此商品为团购商品，只能购买2件", error.Message);

                // Once the code has an OrderID it no longer applies, so the same two 105s are
                // charged at 65.90 each, for 131.80.
                DbHelper.Execute("UPDATE GroupPromotionCode SET OrderID = 1 WHERE PromotionCode = @p0", code);
                cart = site.Get("Product/ShoppingCart.aspx");
                Assert.DoesNotContain("团购网站付款", cart);
                Assert.Equal("131.80", Total(cart));
            }
            using (Site site = new Site())
            {
                // In an array, the code with no matching row is skipped and the other code still
                // adds its one 110.
                string cart = Act(site, "set=add_promotionarray&codearray=TG0502," + other);
                Assert.Contains("data-product-id=\"110\" value=\"1\"", cart);
                Assert.DoesNotContain("data-product-id=\"105\"", cart);
                Assert.Contains("团购网站付款", cart);
            }
        }

        [Fact]
        public void ClearingEmptiesTheCart()
        {
            using (Site site = new Site())
            {
                // add_array puts num of each listed id into the cart, which gives three of 104 and
                // three of 106.
                string cart = Act(site, "set=add_array&array=104,106&num=3");
                Assert.Contains("data-product-id=\"104\" value=\"3\"", cart);
                Assert.Contains("data-product-id=\"106\" value=\"3\"", cart);
                Act(site, "set=add_group&id=1&num=1");

                // set=clear removes the products and the bundle together, and the mini cart on the
                // home page empties as well.
                cart = Act(site, "set=clear");

                Assert.Contains("您的购物车还是空的", cart);
                Assert.DoesNotContain("data-product-id=\"104\"", site.Get("Default.aspx"));
            }
        }

        [Fact]
        public void MoreThanTheStockIsRefusedWithItsMessage()
        {
            using (Site site = new Site())
            {
                // An add beyond stock is not redirected, so Act cannot be used here. The page
                // answers 200 with a stock message that names the 3 asked for, plus a link home.
                HttpResponseMessage response = site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add&id=114&num=3");
                string html = response.Content.ReadAsStringAsync().Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Contains("【苏泊尔智能电饭煲】库存不足，无法提供3件商品", html);
                Assert.Contains("<a href=\"/\">返回</a>", html);

                // Two are accepted. Adding one more through the web service asks for 2 + 1 = 3 and
                // fails with the same message.
                Act(site, "set=add&id=114&num=2");
                WebServiceException error = Assert.Throws<WebServiceException>(() => site.Call("ShopCartWebService", "AddShopCartProduct", new { productID = 114, num = 1 }));
                Assert.Equal("【苏泊尔智能电饭煲】库存不足，无法提供3件商品", error.Message);

                // A cart cookie written directly as 114=5 skips the add checks, and the cart page
                // marks the line as short of stock instead of refusing it.
                site.Cookies.Add(new Uri(Site.Url), new Cookie("shoppingCartProduct", "114=5"));
                Assert.Contains("库存不足</span>", site.Get("Product/ShoppingCart.aspx"));
            }
        }

        [Fact]
        public void SaleProductCarriesOnlyTheKeysOfItsPromotion()
        {
            // Calls the module directly, with no Site, and reads keys of the DataViewRecord that
            // cart prices are built from.
            ProductModule module = BizModule.CreateModule<ProductModule>();

            // The list price of 108 and its per-order sale of 8.00 for up to 2 match the 35.90
            // worked out in PerOrderSale. PanicbuyGroup is absent from the keys.
            DataViewRecord sale = module.GetSaleProduct(108);
            Assert.Equal(19.90m, sale.GetValue<decimal>("Price"));
            Assert.Equal(8.00m, sale.GetValue<decimal>("SalePromotion.SalePromotionPrice"));
            Assert.Equal(1, sale.GetValue<int>("SalePromotion.BuyNumType"));
            Assert.Equal(2, sale.GetValue<int>("SalePromotion.AllowQuantity"));
            Assert.False(sale.ContainsKey("SalePromotion.PanicbuyGroup"));
            // With the second argument true, SalePromotionID is absent for 108. Product 107 has no
            // sale price key, and an unknown id gives null.
            Assert.False(module.GetSaleProduct(108, true).ContainsKey("SalePromotion.SalePromotionID"));
            Assert.False(module.GetSaleProduct(107).ContainsKey("SalePromotion.SalePromotionPrice"));
            Assert.Null(module.GetSaleProduct(999999));
            // The gift is offered for one 107 at 45.90, but not for a zero amount and zero
            // quantity.
            Assert.Single(module.GetGiftProduct(107, 45.90m, 1));
            Assert.Empty(module.GetGiftProduct(107, 0m, 0));
        }

        [Fact]
        public void SaleLimitsCountOrdersButNotCancelledOnes()
        {
            // A random user id keeps this user's purchases apart from other rows.
            int userID = new Random().Next(1000000, 2000000);
            int activityID = DbHelper.Insert("INSERT INTO SaleActivity (ActivityType, Title, StartDate, EndDate) VALUES (2, 'test', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 1 DAY)");
            int groupID = DbHelper.Insert("INSERT INTO SaleGroup (ActivityID, GroupName) VALUES (@p0, 'test')", activityID);
            // This is a panic-buy promotion on id 999999 with a total of 10 and an AllowQuantity
            // of 1.
            int promotionID = DbHelper.Insert(
                "INSERT INTO SalePromotion (PanicbuyGroup, ProductID, SalePromotionPrice, BuyNumType, AllowQuantity, TotalQuantity) VALUES (@p0, 999999, 1, 0, 1, 10)", groupID);
            try
            {
                // One order is made per status, with a quantity of status + 2: the status-1 order
                // buys 3 and the status-2 order buys 4.
                foreach (int status in new[] { 1, 2 })
                {
                    int orderID = DbHelper.Insert("INSERT INTO Orders (OrderUser, OrderStatus, OrderTime) VALUES (@p0, @p1, NOW())", userID, status);
                    DbHelper.Execute("INSERT INTO OrderPromotion (OrderID, PromotionID, PromotionQuantity, PromotionType) VALUES (@p0, @p1, @p2, 0)", orderID, promotionID, status + 2);
                }
                ProductModule module = BizModule.CreateModule<ProductModule>();

                // Only the status-1 order counts: 10 − 3 = 7 left for the product, and 3 bought by
                // the user. A user with no orders gets an empty map.
                Assert.Equal(7, module.GetProductAllowNum()[999999]);
                Assert.Equal(3, module.GetUserPanicbuy(userID)[promotionID]);
                Assert.Empty(module.GetUserPanicbuy(userID + 1));
            }
            finally
            {
                // Cleanup runs even when an assertion fails, and it deletes by the activity id
                // alone.
                DbHelper.Execute("DELETE FROM SaleActivity WHERE ActivityID = @p0", activityID);
            }
        }
    }
}
