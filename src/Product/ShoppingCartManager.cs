/*
 * Keeps a shopper's cart in browser cookies and rebuilds it on every request. The constructor
 * reads seven cart cookies into parallel dictionaries: product quantities, groups, chosen gifts,
 * chosen promotion gifts, sale-promotion registrations, flash-sale entries and encrypted promotion
 * codes. It loads the matching views through the product, order and group-purchase modules.
 * Current caches one instance per request in HttpContext.Items, so every caller in that request
 * sees the same state. Mutators such as AddProduct, SetGroup or AddGift change the dictionaries,
 * fire a change event and rewrite every cookie through SetCookie; the product event also
 * recomputes promotion gifts. Calculation methods derive amounts, weight, score, order lines and
 * delivery fees, and CheckSubmitOrder throws BeanException on the first failed limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Dalravik.DB.Entity;
using Dalravik.DB.Service;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.Framework.Web;
using Dalravik.WebUI;

namespace ElroVia.Product
{
    /// <summary>
    /// 购物车管理器
    /// </summary>
    public class ShoppingCartManager
    {
        /// <summary>
        /// 购物车产品Cookie名称
        /// </summary>
        protected const string ProductCookieName = "shoppingCartProduct";

        /// <summary>
        /// 购物车产品组Cookie名称
        /// </summary>
        protected const string GroupCookieName = "shoppingCartGroup";

        /// <summary>
        /// 购物车赠品Cookie名称
        /// </summary>
        protected const string GiftCookieName = "shoppingCartGift";

        /// <summary>
        /// 购物车促销Cookie名称 为了保存促销信息
        /// </summary>
        protected const string PromotionCookieName = "shoppingCartPromotionAction";

        /// <summary>
        /// 购物车打折产品信息Cookie名称 为购物车打折功能做的扩展
        /// </summary>
        protected const string SalePromotion = "shoppingSalePromotion";

        /// <summary>
        /// 团购优惠码Cookie名称
        /// </summary>
        protected const string PromotionCodeCookieName = "shoppingPromotionCode";

        //秒杀Cookie
        protected const string SecKillPromotion = "SecKillPromotion";

        /// <summary>
        /// Cookie过期时间（默认5天）
        /// </summary>
        protected const int CookieExpires = 5;

        /// <summary>
        /// 第三方配送费的限制
        /// </summary>
        protected const int ProviderType3Limit = 100;

        /// <summary>
        /// /密钥 DES加密密钥,长度>=16
        /// </summary>
        protected const string EncodeKEY = "PLACEHOLDER-PROMOTIONKEY";

        /// <summary>
        /// 购物车商品数量
        /// </summary>
        protected Dictionary<int, int> CartProducts;

        /// <summary>
        /// 购物车赠品数量
        /// </summary>
        public Dictionary<int, int> CartGifts;

        /// <summary>
        /// 购物车促销赠品数量
        /// </summary>
        public Dictionary<int, int> CartPromotionGifts;

        /// <summary>
        /// 购物车产品组商品数量
        /// </summary>
        protected Dictionary<int, int> CartGroupProducts;

        /// <summary>
        /// Maps product ID to a sale-promotion ID or panic-buy group ID. The value 0 marks a
        /// product registered under a BuyNumType 1 sale, and the BuyNumType 1 paths assign 0 only
        /// while no entry holds it. SalePromotions is kept as a public mirror: every add and remove
        /// here is repeated there. SetCookie persists this dictionary.
        /// </summary>
        protected Dictionary<int, int> CartSalePromotion;//结算时修改价格

        //cookie存储团购优惠码
        protected Dictionary<string, int> CartPromotionCode;

        /// <summary>
        /// Creates a fresh instance whose protected constructor reads the cookies, so each call
        /// reloads the cart from the current request; Current calls this once per request.
        /// </summary>
        public static ShoppingCartManager Load()
        {
            return new ShoppingCartManager();
        }

        /// <summary>
        /// 购物车管理器实例静态构造属性
        /// </summary>
        public static ShoppingCartManager Current
        {
            get
            {
                // The instance is cached under a fixed key in HttpContext.Items, which lives for
                // one request only. The cookie parsing and module lookups in Initialize therefore
                // run once per request, and every caller in that request shares the same
                // dictionaries and lists.
                if (System.Web.HttpContext.Current.Items["ShoppingCartManager.Current"] == null)
                {
                    System.Web.HttpContext.Current.Items.Add("ShoppingCartManager.Current", Load());
                }
                return System.Web.HttpContext.Current.Items["ShoppingCartManager.Current"] as ShoppingCartManager;
            }
        }

        #region Property

        /// <summary>
        /// Product views for ordinary and flash-sale items, loaded together with their CartProducts
        /// entries. This getter and the lazy getters below create an empty collection on first
        /// access, so callers never receive null.
        /// </summary>
        private IList<DataViewRecord> _products = null;

        /// <summary>
        /// 购物车商品列表
        /// </summary>
        public IList<DataViewRecord> Products
        {
            get
            {
                if (_products == null)
                {
                    _products = new Collection<DataViewRecord>();
                }
                return _products;
            }
        }

        private IList<ProductGroup> _productGroups = null;

        /// <summary>
        /// 购物车商品组列表
        /// </summary>
        public IList<ProductGroup> ProductGroups
        {
            get
            {
                if (_productGroups == null)
                {
                    _productGroups = new Collection<ProductGroup>();
                }
                return _productGroups;
            }
        }

        /// <summary>
        /// 购物车商品组产品列表
        /// </summary>
        private Dictionary<int, IList<DataViewRecord>> _productGroupProducts;

        /// <summary>
        /// Maps group ID to the component views of that group. Each view carries
        /// ProductGroup.ProductQuantity, the units per group, which CalcGroupUnitPrice,
        /// CalcTotalWeight and ToOrderDetail multiply by.
        /// </summary>
        public Dictionary<int, IList<DataViewRecord>> ProductGroupProducts
        {
            get
            {
                if (_productGroupProducts == null)
                {
                    _productGroupProducts = new Dictionary<int, IList<DataViewRecord>>();
                }
                return _productGroupProducts;
            }
        }

        /// <summary>
        /// Maps product ID to the gifts currently offered for that product, as returned by
        /// GetGiftProduct for the cart quantity and amount; CartGifts records which of these the
        /// shopper chose.
        /// </summary>
        private Dictionary<int, IList<DataViewRecord>> _productGifts = null;

        /// <summary>
        /// 购物车商品赠品列表
        /// </summary>
        public Dictionary<int, IList<DataViewRecord>> ProductGifts
        {
            get
            {
                if (_productGifts == null)
                {
                    _productGifts = new Dictionary<int, IList<DataViewRecord>>();
                }
                return _productGifts;
            }
        }

        /// <summary>
        /// Promotion-action gift offers the cart currently qualifies for, rebuilt by
        /// GetPromotionGifts in Initialize and after every product change; CartPromotionGifts
        /// records which offer was chosen.
        /// </summary>
        private IList<DataViewRecord> _promotionGifts = null;

        /// <summary>
        /// 订单促销赠品列表
        /// </summary>
        public IList<DataViewRecord> PromotionGifts
        {
            get
            {
                if (_promotionGifts == null)
                {
                    _promotionGifts = new Collection<DataViewRecord>();
                }
                return _promotionGifts;
            }
        }

        private Dictionary<int, int> _salePromotion = null;

        /// <summary>
        ///购物车产品打折Cookies
        /// </summary>
        public Dictionary<int, int> SalePromotions
        {
            get
            {
                if (_salePromotion == null)
                {
                    _salePromotion = new Dictionary<int, int>();
                }
                return _salePromotion;
            }
        }

        //秒杀商品
        private Dictionary<int, int> _secKillProduct;

        /// <summary>
        /// Maps product ID to flash-sale ID. Products listed here are skipped when the ordinary
        /// product cookie is read and are re-checked by CheckSecKill at submission.
        /// </summary>
        public Dictionary<int, int> SecKillProduct
        {
            get
            {
                if (_secKillProduct == null)
                {
                    _secKillProduct = new Dictionary<int, int>();
                }
                return _secKillProduct;
            }
        }

        /// <summary>
        /// Mirror of CartPromotionCode: an upper-case promotion code mapped to the product ID it
        /// unlocks. Every add and remove in this class changes both dictionaries.
        /// </summary>
        private Dictionary<string, int> _promotionCode = null;

        /// <summary>
        /// 购物车优惠码
        /// </summary>
        public Dictionary<string, int> PromotionCode
        {
            get
            {
                if (_promotionCode == null)
                {
                    _promotionCode = new Dictionary<string, int>();
                }
                return _promotionCode;
            }
        }

        #endregion Property

        #region Constructor

        /// <summary>
        /// 构造一个购物车实例
        /// </summary>
        protected ShoppingCartManager()
        {
            // A cart without an HTTP context is refused because Initialize reads request cookies
            // and SetCookie writes response cookies through HttpContext.Current.
            if (System.Web.HttpContext.Current == null)
            {
                throw new NotSupportedException("不支持在没有HttpContext环境下的实现");
            }
            Initialize();
        }

        private ProductModule _productModule;
        private OrderModule _orderModule;
        private GroupPurchaseModule _gpModule;

        /// <summary>
        /// Loads state in an order the later steps depend on. Promotion codes come first so
        /// GetPromotionCodeProduct can adjust product views. Flash-sale items precede ordinary
        /// products so the product cookie can skip them. Products precede gifts because a gift
        /// choice is kept only when ProductGifts offers it. Promotion gifts are computed before the
        /// promotion cookie is matched against them. Sale promotions come last because they need
        /// Products. Each cookie entry is parsed in its own try block, so a malformed or rejected
        /// entry is dropped without stopping the rest.
        /// </summary>
        protected virtual void Initialize()
        {
            _productModule = BizModule.CreateModule<ProductModule>();
            _orderModule = BizModule.CreateModule<OrderModule>();
            _gpModule = BizModule.CreateModule<GroupPurchaseModule>();

            CartProducts = new Dictionary<int, int>();
            // CartGifts maps a gift ID to the product ID that offers it, and CartPromotionGifts
            // maps a promotion-action ID to the gift product ID; neither value is a count.
            CartGifts = new Dictionary<int, int>();
            CartPromotionGifts = new Dictionary<int, int>();
            CartGroupProducts = new Dictionary<int, int>();
            CartSalePromotion = new Dictionary<int, int>();
            // Promotion codes are keyed by their upper-case text and map to a product ID.
            CartPromotionCode = new Dictionary<string, int>();

            #region 优惠码cookie

            if (System.Web.HttpContext.Current.Request.Cookies[PromotionCodeCookieName] != null)
            {
                // The cookie's value collection renders as URL-encoded key=value pairs joined by
                // '&'. Decoding it and splitting on '&' yields one encrypted code with its product
                // ID per entry.
                var productArray =
                    System.Web.HttpContext.Current.Server.UrlDecode(
                        System.Web.HttpContext.Current.Request.Cookies[PromotionCodeCookieName].Values.ToString()).Split('&');
                for (var i = 0; i < productArray.Length; i++)
                {
                    try
                    {
                        // The split uses the last '=', so a code that itself contains '=' keeps it
                        // in the key part and only the trailing product ID becomes the value. A
                        // non-numeric ID makes Convert throw, and the entry is dropped.
                        var key = productArray[i].Substring(0, productArray[i].LastIndexOf("="));
                        var value = productArray[i].Substring(productArray[i].LastIndexOf("=") + 1);
                        var id = Convert.ToInt32(value);

                        // SetCookie stores codes upper-cased and encrypted with the same key, so
                        // decrypting and upper-casing here restores the form used as a dictionary
                        // key everywhere else.
                        key = PageBase.Decrypt3DES(key, EncodeKEY).ToUpper();

                        // A code survives only if the group-purchase module still lists the
                        // cookie's product under it. A null result or a missing product skips the
                        // entry. A repeated code makes Add throw, which the empty catch swallows.
                        Dictionary<int, int> dicCode = _gpModule.GetPromotionProduct(key);
                        if (dicCode == null || !dicCode.ContainsKey(id))
                        {
                            continue;
                        }

                        PromotionCode.Add(key, id);
                        CartPromotionCode.Add(key, id);
                    }
                    catch { }
                }
            }

            #endregion 优惠码cookie

            #region 秒杀

            // Flash-sale items are rebuilt from productID=secKillID pairs. A pair is kept only if
            // SecKillService still returns a row for it. The view is then forced to quantity 1
            // with a per-user maximum of 1, tagged with the first row's SecKillPrice and checked
            // through InventoryException. Any exception drops the pair silently.
            if (System.Web.HttpContext.Current.Request.Cookies[SecKillPromotion] != null)
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[SecKillPromotion].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[SecKillPromotion].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[SecKillPromotion].Values.Get(key);

                    try
                    {
                        int productID = Convert.ToInt32(key);
                        int secKillID = Convert.ToInt32(value);
                        var tb = SecKillService.GetSecKillByProductId(productID, secKillID);
                        if (tb.Rows.Count!=0)
                        {
                            // Removing any ordinary quantity first keeps the following Add from
                            // throwing on a duplicate key.
                            if (CartProducts.ContainsKey(productID)) CartProducts.Remove(productID);
                            var promotionView = _productModule.GetSaleProduct(productID);
                            if (promotionView != null)
                            {
                                if (promotionView.ContainsKey("SecKillProduct.MaxQtyPerUser")) promotionView["SecKillProduct.MaxQtyPerUser"] = 1; else promotionView.Add("SecKillProduct.MaxQtyPerUser", 1);
                                if (!promotionView.ContainsKey("SecKillProduct.SecKillPrice")) promotionView.Add("SecKillProduct.SecKillPrice", Convert.ToDecimal(tb.Rows[0]["SecKillPrice"]));
                                if (!promotionView.ContainsKey("SecKillProduct")) promotionView.Add("SecKillProduct", true);
                                InventoryException(promotionView, 1);
                                CartProducts.Add(productID, 1);
                                Products.Add(promotionView);
                                if (!SecKillProduct.ContainsKey(productID)) SecKillProduct.Add(productID, secKillID);
                                // Gift offers are computed for quantity 1, the only quantity a
                                // flash-sale item holds.
                                this.ResetProductGifts(promotionView, 1);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            #endregion 秒杀

            #region CartProduct

            // Ordinary products come from productID=quantity pairs. Quantities below 1 become 1,
            // products already loaded as flash-sale items are skipped, and products GetSaleProduct
            // no longer returns are dropped. Inventory is not enforced here; it only decides gift
            // offers below, and ToOrderDetail rejects shortages later.
            if (System.Web.HttpContext.Current.Request.Cookies[ProductCookieName] != null)
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[ProductCookieName].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[ProductCookieName].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[ProductCookieName].Values.Get(key);
                    try
                    {
                        int productID = Convert.ToInt32(key);
                        int number = Convert.ToInt32(value);
                        if (number < 1)
                        {
                            number = 1;
                        }
                        if (!SecKillProduct.ContainsKey(productID))//排除秒杀的商品
                        {
                            DataViewRecord productView = _productModule.GetSaleProduct(productID);
                            if (productView != null)
                            {
                                CartProducts.Add(productID, number);
                                productView = GetPromotionCodeProduct(productView);
                                Products.Add(productView);
                                int inventory = productView.GetValue<int>("Inventory");
                                // Gift offers are fetched only when stock covers the quantity. For
                                // example, 3 units at Price 20 with Inventory 5 ask GetGiftProduct
                                // for gifts on amount 60 and quantity 3, while 6 units load no
                                // gifts.
                                if (number <= inventory)//购物车库存不足，则赠品不计入购物车
                                {
                                    decimal productPrice = productView.GetValue<decimal>("Price");
                                    decimal amount = number * productPrice;
                                    IList<DataViewRecord> giftList = _productModule.GetGiftProduct(productID, amount, number);
                                    if (giftList != null && giftList.Count > 0)
                                    {
                                        ProductGifts.Add(productID, giftList);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }

            #endregion CartProduct

            #region CartProductGroup

            // Groups come from groupID=quantity pairs, with quantities below 1 raised to 1. The
            // group and its component views are loaded together. A group whose components come
            // back null stays in the cart with no components, and CalcGroupUnitPrice then returns
            // 0 for it.
            if (System.Web.HttpContext.Current.Request.Cookies[GroupCookieName] != null)
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[GroupCookieName].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[GroupCookieName].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[GroupCookieName].Values.Get(key);
                    try
                    {
                        int groupID = Convert.ToInt32(key);
                        int number = Convert.ToInt32(value);
                        if (number < 1)
                        {
                            number = 1;
                        }
                        ProductGroup productGroup = _productModule.GetProductGroup(groupID);
                        if (productGroup != null)
                        {
                            CartGroupProducts.Add(groupID, number);
                            ProductGroups.Add(productGroup);
                            IList<DataViewRecord> groupProducts = _productModule.GetGroupProducts(groupID);
                            if (groupProducts != null)
                            {
                                ProductGroupProducts.Add(groupID, groupProducts);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }

            #endregion CartProductGroup

            #region CartGift

            // Gift choices come from giftID=productID pairs. One is kept only when that product
            // still offers the gift and the gift's Inventory covers its Total.GiftQuantity;
            // quantity 2 against inventory 1 drops it.
            if (System.Web.HttpContext.Current.Request.Cookies[GiftCookieName] != null)
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[GiftCookieName].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[GiftCookieName].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[GiftCookieName].Values.Get(key);
                    try
                    {
                        int giftID = Convert.ToInt32(key);
                        int productID = Convert.ToInt32(value);
                        if (ProductGifts.ContainsKey(productID))
                        {
                            IList<DataViewRecord> viewList = ProductGifts[productID];
                            Func<DataViewRecord, bool> predicate = dvr => dvr.GetValue<int>("ProductGift.GiftID") == giftID;
                            DataViewRecord giftView = viewList.FirstOrDefault(predicate);
                            if (giftView != null)
                            {
                                int inventory = giftView.GetValue<int>("Inventory");
                                int number = giftView.GetValue<int>("Total.GiftQuantity");
                                if (number <= inventory)//购物车库存不足，则赠品不计入购物车
                                {
                                    CartGifts.Add(giftID, productID);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }

            // Promotion gift offers depend on cart totals, so they are computed only after
            // products and groups are loaded. CartPromotionGifts is still empty here, so on this
            // pass GetPromotionGifts adds and subtracts no exchange amounts.
            _promotionGifts = GetPromotionGifts();

            #endregion CartGift

            #region PromotionGifts

            // Promotion gift choices come from promotionActionID=productID pairs. One is kept only
            // if the action is among the offers just computed and its Inventory covers
            // PromotionAction.GiftProductQuantity.
            if (System.Web.HttpContext.Current.Request.Cookies[PromotionCookieName] != null)//cookie中的促销赠品
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[PromotionCookieName].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[PromotionCookieName].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[PromotionCookieName].Values.Get(key);
                    try
                    {
                        int promotionActionID = Convert.ToInt32(key);
                        int productID = Convert.ToInt32(value);
                        DataViewRecord pGiftView = PromotionGifts.FirstOrDefault(pg => pg.GetValue<int>("PromotionAction.PromotionActionID") == promotionActionID);
                        if ((pGiftView != null))
                        {
                            int giftInventory = pGiftView.GetValue<int>("Inventory");
                            int giftQuantity = pGiftView.GetValue<int>("PromotionAction.GiftProductQuantity");
                            if (giftQuantity <= giftInventory)
                            {
                                CartPromotionGifts.Add(promotionActionID, productID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }
            #endregion PromotionGifts

            #region CartSalePromotions

            // Sale-promotion registrations are restored only for products in the cart. A product
            // with a panic-buy group must carry exactly that group ID in the cookie. Otherwise the
            // entry must be 0, for a view with a SalePromotionID and BuyNumType 1. Only the first
            // such entry is accepted, because a later one finds 0 already present.
            if (System.Web.HttpContext.Current.Request.Cookies[SalePromotion] != null)
            {
                for (int i = 0; i < System.Web.HttpContext.Current.Request.Cookies[SalePromotion].Values.Count; i++)
                {
                    var key = System.Web.HttpContext.Current.Request.Cookies[SalePromotion].Values.GetKey(i);
                    var value = System.Web.HttpContext.Current.Request.Cookies[SalePromotion].Values.Get(key);
                    try
                    {
                        int productID = Convert.ToInt32(key);
                        int salePromotionID = Convert.ToInt32(value);
                        if (!CartProducts.ContainsKey(productID))
                        {
                            continue;
                        }
                        DataViewRecord saleView = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
                        if (saleView == null)
                        {
                            continue;
                        }
                        if (saleView.ContainsKey("SalePromotion.PanicbuyGroup"))
                        {
                            if (saleView.GetValue<int>("SalePromotion.PanicbuyGroup") != salePromotionID)
                            {
                                continue;
                            }
                        }
                        else if (!saleView.ContainsKey("SalePromotion.SalePromotionID")
                            || saleView.GetValue<int>("SalePromotion.BuyNumType") != 1
                            || salePromotionID != 0
                            || CartSalePromotion.ContainsValue(0))
                        {
                            continue;
                        }
                        SalePromotions.Add(productID, salePromotionID);
                        CartSalePromotion.Add(productID, salePromotionID);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                }
            }

            #endregion CartSalePromotions
        }

        /// <summary>
        /// 取得赠送的促销赠品
        /// </summary>
        /// <returns></returns>
        private IList<DataViewRecord> GetPromotionGifts()
        {
            // Builds gift offers for root promotion actions (CategoryID 0), using two thresholds.
            // Actions with ProductInd "Y" compare AllowAmount with the combined amount of the
            // products such actions cover. The rest compare it with CalcTotalAmount minus the
            // SaleAmount of exchange gifts already chosen. Actions with an ActionMark apply only
            // when the promotion-action cookie holds exactly that mark.
            Collection<DataViewRecord> promotionGiftsList = new Collection<DataViewRecord>();
            var pmdList = _orderModule.GetPromotionAction();

            var rootPmaList = pmdList.Where(p => p.CategoryID == 0).ToList();//获取主类行动

            if (rootPmaList.Count < 1)//没有行动
            {
                return promotionGiftsList;
            }

            //购物车商品总额
            var totalAmount = CalcTotalAmount();

            //换购商品金额，换购的商品不算入促销判断
            foreach (var cpgItem in CartPromotionGifts)
            {
                // CalcTotalAmountALL adds the SaleAmount of each chosen promotion gift, so
                // subtracting it here keeps an exchange from counting toward its own threshold. A
                // cart of 150 with a chosen gift whose SaleAmount is 20 in both places gives 170
                // from the total and 150 after this loop.
                PromotionAction pa = rootPmaList.FirstOrDefault(p => p.PromotionActionID == cpgItem.Key);
                if (pa != null)
                    totalAmount -= pa.SaleAmount;
            }
            //插入全场赠送的同时 也要判断最低金额要求
            decimal productAmount = GetActionProductAmount(rootPmaList);

            foreach (var pa in rootPmaList)
            {
                //如果是手动加载
                if (!string.IsNullOrEmpty(pa.ActionMark))
                {
                    // A missing cookie or a cookie holding a different mark skips a manually
                    // loaded action.
                    if (System.Web.HttpContext.Current.Request.Cookies[CookieName.PromotionActionCookieName] == null)
                        continue;
                    if (System.Web.HttpContext.Current.Request.Cookies[CookieName.PromotionActionCookieName].Value != pa.ActionMark)
                        continue;
                }

                // With AllowAmount 100, a ProductInd "Y" action qualifies when its covered
                // products total at least 100; any other action needs the adjusted cart total to
                // reach 100. Either way, an offer is added only if GetPromotionGift returns a
                // view.
                if (pa.ProductInd == "Y")
                {
                    if (pa.AllowAmount<=productAmount)
                    {
                        DataViewRecord giftView = _productModule.GetPromotionGift(pa.PromotionActionID);
                        if (giftView != null)
                        {
                            promotionGiftsList.Add(giftView);
                        }
                    } 
                }
                else
                {
                    if (pa.AllowAmount <= totalAmount)
                    {
                        DataViewRecord giftView = _productModule.GetPromotionGift(pa.PromotionActionID);
                        if (giftView != null)
                        {
                            promotionGiftsList.Add(giftView);
                        }
                    }
                }
                
            }

            return promotionGiftsList;
        }

        /// <summary>
        /// 获取购物车产品总价
        /// </summary>
        /// <param name="rootPmaList"></param>
        /// <returns></returns>
        private decimal GetActionProductAmount(IList<PromotionAction> rootPmaList)
        {
            // Sums the amount of every cart product that at least one ProductInd "Y" action
            // covers, per OrderService.ValidPromotionActionProduct. Keying by product ID counts
            // each product once. Actions covering {1,2} and {2,3}, with amounts 30, 50 and 20,
            // give 100. That single sum is compared with every such action's AllowAmount.
            var dicActionProductAmount = new Dictionary<int, decimal>();//购物车中满足条件的计算为促销的总价

            foreach (PromotionAction pa in rootPmaList)
            {
                if (pa.ProductInd != "Y") continue;
                foreach (DataViewRecord productView in Products)
                {
                    int productId = productView.GetValue<int>("Product.ProductID");

                    if (OrderService.ValidPromotionActionProduct(productId, pa.PromotionActionID))
                    {
                        if (!dicActionProductAmount.ContainsKey(productId))
                            dicActionProductAmount.Add(productId, GetCommonProductAmount(productId));
                    }
                }
            }

            return dicActionProductAmount.Values.Sum();
        }
 
        #endregion

        #region Public Method

        /// <summary>
        /// 计算某指定产品金额
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <returns>金额</returns>
        public virtual decimal CalcProductAmount(int productID)
        {
            // Prices one cart product; a product absent from Products costs 0. With a
            // SalePromotionPrice and BuyNumType 1, a product registered in SalePromotions gets the
            // sale price for its first AllowQuantity units, where 0 means all units. An
            // unregistered one falls through to full Price. Any other BuyNumType uses the sale
            // price for every unit. Without a sale price, a flash-sale price applies to all units;
            // otherwise the result is quantity × Price.
            var productView = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
            if (productView == null)
            {
                return 0.00m;
            }
            //产品数量
            int productNumber = GetProductNumber(productID);
            //产品零售价格
            decimal productPrice = productView.GetValue<decimal>("Price");
            if (productView.ContainsKey("SalePromotion.SalePromotionPrice"))
            {
                if (productView.GetValue<int>("SalePromotion.BuyNumType") == 1)
                {
                    if (SalePromotions.ContainsKey(productID))
                    {
                        decimal amount = 0.00m;
                        int allowQuantity = productView.GetValue<int>("SalePromotion.AllowQuantity");
                        decimal salePromotionPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                        // Take Price 50, sale price 30 and AllowQuantity 2: 5 units give 30×2 +
                        // 50×3 = 210. With AllowQuantity 0 the limit becomes 5, so 30×5 = 150. One
                        // unit with AllowQuantity 2 gives 30.
                        if (allowQuantity == 0) allowQuantity = productNumber;
                        if (productNumber > allowQuantity)
                            amount = salePromotionPrice * allowQuantity + productPrice * (productNumber - allowQuantity);
                        else
                            amount = salePromotionPrice * productNumber;
                        return amount;
                    }
                }
                else
                    productPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
            }
            else if (productView.ContainsKey("SecKillProduct.SecKillPrice"))
            {
                // Reached only when the view has no sale-promotion price, so a sale price on the
                // same view takes precedence over the flash-sale price.
                decimal secKillPrice = productView.GetValue<decimal>("SecKillProduct.SecKillPrice");
                return productNumber * secKillPrice;
            }
            return productNumber * productPrice;
        }

        /// <summary>
        /// 计算某组合产品金额
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        /// <returns></returns>
        public virtual decimal CalcGroupAmount(int groupID)
        {
            // Group amount is the cart's group count times CalcGroupUnitPrice; a group not in
            // ProductGroups costs 0.
            ProductGroup group = ProductGroups.FirstOrDefault(g => g.ProductGroupID == groupID);
            if (group == null)
            {
                return 0.00m;
            }
            //组合产品数量
            int productGroupNumber = GetGroupNumber(groupID);
            //组合产品单价 （最终价格）
            decimal groupProductPrice = CalcGroupUnitPrice(groupID);
            return productGroupNumber * groupProductPrice;
        }

        /// <summary>
        /// 计算某组合产品的产品组合单价（最终价格）不是单个产品的单价
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        /// <returns>产品组合单价</returns>
        public virtual decimal CalcGroupUnitPrice(int groupID)
        {
            // Sums ProductQuantity × Price over the group's components and subtracts the group's
            // GroupPrice. Components 2×30 and 1×40 with GroupPrice 20 give 100 − 20 = 80. A group
            // with no component list returns 0.
            if (!ProductGroupProducts.ContainsKey(groupID))
            {
                return 0.00m;
            }
            decimal amount = 0.00m;
            foreach (DataViewRecord productView in ProductGroupProducts[groupID])
            {
                var productPrice = productView.GetValue<decimal>("Price");
                var productNumber = productView.GetValue<int>("ProductGroup.ProductQuantity");
                var productAmount = productNumber * productPrice;
                amount += productAmount;
            }
            // Component lists are only ever added together with a ProductGroups entry and removed
            // together with it, which this lookup relies on to find the group.
            ProductGroup productGroup = ProductGroups.FirstOrDefault(g => g.ProductGroupID == groupID);
            return (amount - productGroup.GroupPrice);
        }

        /// <summary>
        /// 购物车产品金额
        /// </summary>
        /// <returns>产品金额</returns>
        public virtual decimal CalcTotalAmountBack()
        {
            // Sums quantity × full Price for every product, ignoring sale and flash-sale prices,
            // then adds group amounts; chosen promotion gifts are not included.
            decimal amount = 0.00m;
            //购物车产品总金额
            foreach (DataViewRecord productView in Products)
            {
                var productId = productView.GetValue<int>("Product.ProductID");
                var productPrice = productView.GetValue<decimal>("Price");
                var productNumber = GetProductNumber(productId);
                var productAmount = productNumber * productPrice;
                amount += productAmount;
            }
            //购物车产品组总金额
            foreach (ProductGroup group in ProductGroups)
            {
                amount += CalcGroupAmount(group.ProductGroupID);
            }
            return amount;
        }
        /// <summary>
        /// 计算购物车产品金额时没有减去金额的产品（这里是因为修改金额的问题）（暂时）
        /// </summary>
        /// <returns>产品金额</returns>
        public virtual decimal CalcTotalAmountALL()
        {
            // Cart total before promotion-code deductions. Each product is priced by the
            // CalcProductAmount rules, then group amounts and the SaleAmount of each offered
            // promotion gift that was chosen are added. CalcTotalAmount subtracts promotion-code
            // products from this value; GetOrderDeliverFee uses it without that deduction.
            decimal amount = 0.00m;
            //购物车产品总金额
            foreach (DataViewRecord productView in Products)
            {
                var productId = productView.GetValue<int>("Product.ProductID");
                var productPrice = productView.GetValue<decimal>("Price");
                var productNumber = GetProductNumber(productId);
                decimal productAmount = 0.00m;
                if (productView.ContainsKey("SalePromotion.SalePromotionPrice"))
                {
                    if (productView.GetValue<int>("SalePromotion.BuyNumType") == 1)
                    {
                        if (SalePromotions.ContainsKey(productId))
                        {
                            int allowQuantity = productView.GetValue<int>("SalePromotion.AllowQuantity");
                            decimal salePromotionPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                            if (allowQuantity == 0) allowQuantity = productNumber;
                            if (productNumber > allowQuantity)
                                productAmount = salePromotionPrice * allowQuantity + productPrice * (productNumber - allowQuantity);
                            else
                                productAmount = salePromotionPrice * productNumber;
                        }
                        else
                        {
                            productAmount = productPrice * productNumber;
                        }
                    }
                    else
                    {
                        productPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                        productAmount = productNumber * productPrice;
                    }
                }
                else if (productView.ContainsKey("SecKillProduct.SecKillPrice"))
                {
                    productPrice = productView.GetValue<decimal>("SecKillProduct.SecKillPrice");
                    productAmount = productNumber * productPrice;
                }
                else
                {
                    productAmount = (productNumber * productPrice);
                }
                amount += productAmount;
            }
            //购物车产品组总金额
            foreach (ProductGroup group in ProductGroups)
            {
                amount += CalcGroupAmount(group.ProductGroupID);
            }
            //本身含有的有优惠的商品
            foreach (DataViewRecord pmView in PromotionGifts)
            {
                // A gift adds its SaleAmount only if it is offered in PromotionGifts and chosen in
                // CartPromotionGifts; a choice whose action is no longer offered adds nothing.
                if (CartHasPromotionGift(pmView.GetValue<int>("PromotionAction.PromotionActionID")))
                    amount += pmView.GetValue<decimal>("PromotionAction.SaleAmount");
            }
            return amount;
        }
        /// <summary>
        /// 计算优惠商品的总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetPromotionGiftsAmount()
        {
            // Returns the chosen-gift sum that CalcTotalAmountALL adds, on its own.
            decimal amount = 0.00m;
            //满单赠送的优惠商品
            foreach (DataViewRecord pmView in PromotionGifts)
            {
                if (CartHasPromotionGift(pmView.GetValue<int>("PromotionAction.PromotionActionID")))
                    amount += pmView.GetValue<decimal>("PromotionAction.SaleAmount");
            }
            return amount;
        }
        /// <summary>
        /// 组合商品的总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetGroupsProductAmount()
        {
            // Returns the group sum that CalcTotalAmountALL includes, on its own.
            decimal amount = 0.00m;
            //购物车产品组总金额
            foreach (ProductGroup group in ProductGroups)
            {
                amount += CalcGroupAmount(group.ProductGroupID);
            }
            return amount;
        }

        /// <summary>
        /// 取得普通产品金额
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public decimal GetCommonProductAmount(int productId)
        {
            // Repeats the CalcProductAmount pricing rules for one product. The product must be in
            // Products, because the view found here is used without a null check.
            // GetActionProductAmount passes only IDs read from Products.
            decimal amount = 0.00m;
            var productView = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productId);
            var pId = productView.GetValue<int>("Product.ProductID");
            var productPrice = productView.GetValue<decimal>("Price");
            var productNumber = GetProductNumber(pId);
            decimal productAmount = 0.00m;
            if (productView.ContainsKey("SalePromotion.SalePromotionPrice"))
            {
                if (productView.GetValue<int>("SalePromotion.BuyNumType") == 1)
                {
                    if (SalePromotions.ContainsKey(pId))
                    {
                        int allowQuantity = productView.GetValue<int>("SalePromotion.AllowQuantity");
                        decimal salePromotionPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                        if (allowQuantity == 0) allowQuantity = productNumber;
                        if (productNumber > allowQuantity)
                            productAmount = salePromotionPrice * allowQuantity + productPrice * (productNumber - allowQuantity);
                        else
                            productAmount = salePromotionPrice * productNumber;
                    }
                    else
                    {
                        productAmount = productPrice * productNumber;
                    }
                }
                else
                {
                    productPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                    productAmount = productNumber * productPrice;
                }
            }
            else if (productView.ContainsKey("SecKillProduct.SecKillPrice"))
            {
                productPrice = productView.GetValue<decimal>("SecKillProduct.SecKillPrice");
                productAmount = productNumber * productPrice;
            }
            else
            {
                productAmount = (productNumber * productPrice);
            }
            amount += productAmount;

            return amount;
        }

        /// <summary>
        /// 计算购物车产品金额（暂时的）
        /// </summary>
        /// <returns>产品金额</returns>
        public virtual decimal CalcTotalAmount()
        {
            // A CalcTotalAmountALL result of 300, with one promotion-code product worth 80 by
            // CalcProductAmount, gives 220.
            return decreasePrice(CalcTotalAmountALL());
        }

        /// <summary>
        /// 购物车产品重量
        /// </summary>
        /// <returns>重量（KG）</returns>
        public virtual decimal CalcTotalWeight()
        {
            // Sums weights in grams and returns kilograms. It adds each product's quantity ×
            // UnitWeight and each chosen gift's Total.GiftQuantity × weight. Each group component
            // adds ProductQuantity × group count × weight, and each chosen promotion gift adds
            // GiftProductQuantity × weight.
            decimal weight = 0.00m;//重量单位（克）
            foreach (DataViewRecord productView in Products)
            {
                var productId = productView.GetValue<int>("Product.ProductID");
                decimal productWeight = productView.GetValue<decimal>("Product.UnitWeight");
                //产品数量
                int productNumber = GetProductNumber(productId);
                var tempWeight = productNumber * productWeight;
                weight += tempWeight;//产品重量小计

                // A gift's weight counts only if the gift is listed under this product and chosen
                // in CartGifts.
                if (ProductGifts.ContainsKey(productId))
                {
                    foreach (DataViewRecord gift in ProductGifts[productId])
                    {
                        var giftId = gift.GetValue<int>("ProductGift.GiftID");
                        if (CartHasGift(giftId))
                        {
                            var giftWeight = gift.GetValue<decimal>("Product.UnitWeight");
                            var giftNumber = gift.GetValue<int>("Total.GiftQuantity");
                            var tempGiftWeight = giftNumber * giftWeight;
                            weight += tempGiftWeight;
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, IList<DataViewRecord>> pair in ProductGroupProducts)
            {
                var groupNumber = GetGroupNumber(pair.Key);
                foreach (DataViewRecord productView in pair.Value)
                {
                    var productId = productView.GetValue<int>("Product.ProductID");
                    decimal productWeight = productView.GetValue<decimal>("Product.UnitWeight");
                    var productNumber = productView.GetValue<int>("ProductGroup.ProductQuantity");
                    var tempWeight = productNumber * groupNumber * productWeight;
                    weight += tempWeight;//产品重量小计
                }
            }
            foreach (DataViewRecord pmView in PromotionGifts)
            {
                var giftId = pmView.GetValue<int>("PromotionAction.PromotionActionID");
                if (CartHasPromotionGift(giftId))
                {
                    decimal giftWeight = pmView.GetValue<decimal>("Product.UnitWeight");
                    var giftNumber = pmView.GetValue<int>("PromotionAction.GiftProductQuantity");
                    var tempTotalWeight = giftNumber * giftWeight;
                    weight += tempTotalWeight;//赠品重量小计
                }
            }
            // 3 products of 250 g (750 g) plus 2 groups each holding one 400 g item (800 g) total
            // 1550 g, returned as 1.55 after rounding to two places.
            return Math.Round(weight / 1000.00m, 2);//转换成KG
        }

        /// <summary>
        /// 计算购物车产品积分
        /// </summary>
        /// <returns>积分</returns>
        public virtual int CalcTotalSocre()
        {
            // Score is quantity × price × ScoreRule for each product, plus group count × group
            // unit price × the group's ScoreRule for each group.
            int score = 0;
            foreach (DataViewRecord productView in Products)
            {
                var productId = productView.GetValue<int>("Product.ProductID");
                // Convert.ToInt32 rounds the decimal price to the nearest integer, with ties to
                // even, so 19.60 counts as 20 and 2 units with ScoreRule 1 score 40.
                int productPrice = Convert.ToInt32(productView.GetValue<decimal>("Price"));
                var productScore = productView.GetValue<int>("Product.ScoreRule");
                var productNumber = GetProductNumber(productId);
                var tempScore = productNumber * productPrice * productScore;
                score += tempScore;
            }
            foreach (ProductGroup grp in ProductGroups)
            {
                // The lookup returns the first group with grp's ID.
                ProductGroup productGroup = ProductGroups.FirstOrDefault(g => g.ProductGroupID == grp.ProductGroupID);
                int productScore = 0;
                int groupNumber = 0;
                decimal groupProductPrice = 0.00m;
                if (productGroup == null)
                {
                    productScore = 0;
                }
                else
                {
                    //组合产品数量
                    groupNumber = GetGroupNumber(grp.ProductGroupID);
                    //组合产品单价 （最终价格）
                    groupProductPrice = CalcGroupUnitPrice(grp.ProductGroupID);
                    productScore = productGroup.ScoreRule;
                }
                // The cast applies to the unit price alone and truncates toward zero, unlike the
                // rounding used for products. A unit price of 59.90 counts as 59, so 2 groups with
                // ScoreRule 1 score 118.
                score += (int)groupProductPrice * groupNumber * productScore;
            }
            return score;
        }

        /// <summary>
        /// 购物车中是否有促销赠品
        /// </summary>
        /// <returns></returns>
        public virtual bool HasPromotionGifts()
        {
            return CartPromotionGifts.Count > 0;
        }

        /// <summary>
        /// 对应一个订单实体集合
        /// </summary>
        /// <returns>订单产品集合</returns>
        public virtual IList<OrderPromotion> ToOrderPromotion()
        {
            // Produces one promotion record per cart group and one per registered sale promotion.
            // Group records carry the GroupPrice, the cart's group count and the ProductGroup
            // type.
            List<OrderPromotion> opList = new List<OrderPromotion>();
            OrderPromotion orderPromotion;

            //1.组合商品
            foreach (ProductGroup group in ProductGroups)
            {
                orderPromotion = new OrderPromotion();
                orderPromotion.PromotionID = group.ProductGroupID;
                orderPromotion.PromotionAmount = group.GroupPrice;
                // The count is cast to short, so it must stay within the short range to be
                // recorded as entered.
                orderPromotion.PromotionQuantity = (short)CartGroupProducts[group.ProductGroupID];
                orderPromotion.PromotionType = (byte)PromotionType.ProductGroup;
                opList.Add(orderPromotion);
            }

            foreach (var item in SalePromotions)
            {
                // Product ID 0 is skipped. Products missing from Products, or whose view lacks a
                // SalePromotionID, produce no record.
                if (item.Key == 0) continue;
                DataViewRecord product = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == item.Key);
                if (product != null && product.Count > 0)
                {
                    if (product.ContainsKey("SalePromotion.SalePromotionID"))
                    {
                        int number = GetProductNumber(product.GetValue<int>("Product.ProductID"));
                        int allowQuantity = product.GetValue<int>("SalePromotion.AllowQuantity");
                        byte buyNumType = product.GetValue<byte>("SalePromotion.BuyNumType");
                        // The promoted quantity is capped at AllowQuantity when that is positive.
                        // 5 units with AllowQuantity 2 record 2; with AllowQuantity 0 they record
                        // 5; 1 unit with AllowQuantity 2 records 1.
                        short promotionQuantity = (short)(number > allowQuantity && allowQuantity > 0 ? allowQuantity : number);
                        orderPromotion = new OrderPromotion();
                        orderPromotion.PromotionID = product.GetValue<int>("SalePromotion.SalePromotionID");
                        // Per-unit discount: Price 50 and sale price 30 record 20. PromotionType
                        // takes the raw BuyNumType byte.
                        orderPromotion.PromotionAmount = product.GetValue<decimal>("Price") - product.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                        orderPromotion.PromotionQuantity = promotionQuantity;
                        orderPromotion.PromotionType = buyNumType;
                        opList.Add(orderPromotion);
                    }
                }
            }
            return opList;
        }
        /// <summary>
        /// Turns the cart into order lines: each product followed by its chosen gifts, then group
        /// components, then chosen promotion gifts. Any line whose quantity exceeds its Inventory
        /// throws BeanException naming the item, so no partial list is returned.
        /// </summary>
        public virtual IList<OrderDetail> ToOrderDetail()
        {
            List<OrderDetail> odList = new List<OrderDetail>();
            //1.普通商品
            OrderDetail orderDetail;
            foreach (DataViewRecord productView in Products)
            {
                int productId = productView.GetValue<int>("Product.ProductID");
                string productName = productView.ToSafeString("Product.ProductName");
                // The quantity comes through the CartProducts indexer, so every view in Products
                // needs an entry there or a KeyNotFoundException follows.
                short number = (short)CartProducts[productId];
                int inventory = productView.GetValue<int>("Inventory");
                if (number > inventory)
                {
                    throw new BeanException(string.Format("【{0}】产品库存不足，请修改购物车中的产品", productName));
                }
                // Unit price starts at Price, switches to the sale price only for BuyNumType 0,
                // and a flash-sale price overrides both. BuyNumType 1 lines keep full Price here.
                // ToOrderPromotion separately records Price minus sale price for products
                // registered in SalePromotions.
                decimal productPrice = productView.GetValue<decimal>("Price");
                if (productView.ContainsKey("SalePromotion.SalePromotionPrice"))
                    if (productView.GetValue<int>("SalePromotion.BuyNumType") == 0)
                        productPrice = productView.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                if (productView.ContainsKey("SecKillProduct.SecKillPrice"))
                {
                    productPrice = productView.GetValue<decimal>("SecKillProduct.SecKillPrice");
                }
                orderDetail = new OrderDetail();
                orderDetail.ProductID = productId;
                orderDetail.UnitPrice = productPrice;
                orderDetail.Quantity = number;
                orderDetail.IsGift = false;
                orderDetail.Amount = productPrice * number;
                odList.Add(orderDetail);

                if (ProductGifts.ContainsKey(productId))
                {
                    //1.1赠品
                    IList<DataViewRecord> gifts = ProductGifts[productId];
                    foreach (DataViewRecord giftView in gifts)
                    {
                        //1.1赠品
                        int giftId = giftView.GetValue<int>("ProductGift.GiftID");
                        int giftProductId = giftView.GetValue<int>("Product.ProductID");
                        string giftName = giftView.ToSafeString("Product.ProductName");
                        int giftInventory = giftView.GetValue<int>("Inventory");
                        short giftNumber = giftView.GetValue<short>("Total.GiftQuantity");
                        if (CartGifts.ContainsKey(giftId))
                        {
                            if (giftNumber > giftInventory)
                            {
                                throw new BeanException(string.Format("赠品【{0}】库存不足，请修改购物车中的产品", giftName));
                            }
                            orderDetail = new OrderDetail();
                            orderDetail.ProductID = giftProductId;
                            // Product gifts are free lines: unit price 0 and no Amount set. Their
                            // quantity is the fixed Total.GiftQuantity, not a multiple of the
                            // product quantity.
                            orderDetail.UnitPrice = new decimal(0.00);
                            orderDetail.Quantity = giftNumber;
                            orderDetail.IsGift = true;
                            odList.Add(orderDetail);
                        }
                    }
                }
            }
            //2.组合商品
            foreach (KeyValuePair<int, IList<DataViewRecord>> pair in ProductGroupProducts)
            {
                short number = (short)GetGroupNumber(pair.Key);
                foreach (DataViewRecord productView in pair.Value)
                {
                    int productId = productView.GetValue<int>("Product.ProductID");
                    string productName = productView.ToSafeString("Product.ProductName");
                    // Component quantity is units per group times group count: 2 per group × 3
                    // groups = 6, checked against the component's own inventory.
                    short productNumber = (short)(productView.GetValue<short>("ProductGroup.ProductQuantity") * number);
                    decimal productPrice = productView.GetValue<decimal>("Price");
                    int inventory = productView.GetValue<int>("Inventory");
                    if (productNumber > inventory)
                    {
                        throw new BeanException(string.Format("【{0}】产品库存不足，请修改购物车中的产品", productName));
                    }
                    orderDetail = new OrderDetail();
                    orderDetail.ProductID = productId;
                    orderDetail.UnitPrice = productPrice;
                    orderDetail.Quantity = productNumber;
                    orderDetail.IsGift = false;
                    orderDetail.Amount = productPrice * productNumber;//实际价格计入数据库
                    odList.Add(orderDetail);
                }
            }
            foreach (DataViewRecord pmView in this.PromotionGifts)
            {

                int productId = pmView.GetValue<int>("Product.ProductID");
                var pmId = pmView.GetValue<int>("PromotionAction.PromotionActionID");
                string productName = pmView.ToSafeString("Product.ProductName");
                short giftNumber = pmView.GetValue<short>("PromotionAction.GiftProductQuantity");
                int giftInventory = pmView.GetValue<int>("Inventory");

                // Promotion gifts use the action's SaleAmount as unit price, but, as with product
                // gifts, Amount is left unset.
                decimal pmPrice = pmView.GetValue<decimal>("PromotionAction.SaleAmount");
                if (CartPromotionGifts.ContainsKey(pmId))
                {
                    if (giftNumber > giftInventory)
                    {
                        throw new BeanException(string.Format("赠品【{0}】库存不足，请修改购物车中的产品", productName));
                    }
                    orderDetail = new OrderDetail();
                    orderDetail.ProductID = productId;
                    orderDetail.UnitPrice = pmPrice;
                    orderDetail.Quantity = giftNumber;
                    orderDetail.IsGift = true;
                    odList.Add(orderDetail);
                }
            }
            return odList;
        }

        /// <summary>
        /// 获取购物车赠送的赠品数据
        /// </summary>
        /// <param name="giftID">赠品Id </param>
        /// <param name="productID">有赠品的产品ID</param>
        /// <returns>dataviewrecord</returns>
        public virtual DataViewRecord GetCartGiftProduct(int giftID, int productID)
        {
                // Returns the gift view only when the gift is chosen and is currently offered
                // under the given productID; otherwise returns null.
                if (!CartGifts.ContainsKey(giftID))
                {
                    return null;
                }
              
                if (!ProductGifts.ContainsKey(productID))
                {
                    return null;
                }
                IList<DataViewRecord> viewList = ProductGifts[productID];
                var giftView = viewList.FirstOrDefault(pg => pg.GetValue<int>("ProductGift.GiftID") == giftID);
             
               return giftView;
        }

        /// <summary>
        /// 获取购物车赠送的赠品数据
        /// </summary>
        /// <returns>dataviewrecord</returns>
        public virtual IList<DataViewRecord> GetCartPromotionGifts()
        {
            // Returns offer views for the chosen promotion gifts in CartPromotionGifts order,
            // skipping choices whose action is no longer offered.
            var giftViewList = new Collection<DataViewRecord>();
            foreach (var pair in CartPromotionGifts)
            {
                var promotionActionID = pair.Key;
                var giftView =
                    PromotionGifts.FirstOrDefault(
                        pg => pg.GetValue<int>("PromotionAction.PromotionActionID") == promotionActionID);
                if (giftView != null)
                {
                    giftViewList.Add(giftView);
                }
            }
            return giftViewList;
        }

        /// <summary>
        /// 检查提交订单的有效性
        /// </summary>
        /// <exception cref="BeanException">异常</exception>
        public virtual void CheckSubmitOrder()
        {
            // Checks run in this order, and the first failure throws BeanException.
            // CheckPromotionCodeProduct also removes the product of an expired code before
            // throwing, and that removal rewrites the cart cookies.
            CheckUserBuyPromotion();
            CheckProductAllowNum();
            CheckPromotionCodeProduct();
            CheckSecKill();
        }

        /// <summary>
        /// 查看提交订单里秒杀商品
        /// </summary>
        private void CheckSecKill()
        {
            // For each flash-sale item, the sale must still return a row. Orders counted by
            // CountSecKillOrder must stay below both TotalQty and DailyQty from that row, and
            // CoutUserSecKill must not report the member as a participant. TotalQty 100, DailyQty
            // 20 and 20 counted orders fail.
            foreach (KeyValuePair<int, int> pair in SecKillProduct)
            {
                var productID = pair.Key;
                var secKillID = pair.Value;
                var userId = MemberTicket.Current.UserID;
                DataTable secKillByProductId = SecKillService.GetSecKillByProductId(productID, secKillID);
                if (secKillByProductId.Rows.Count == 0)
                    throw new BeanException("您购买的秒杀商品已经秒杀完了!");
                int currentQty = OrderSecKill.CountSecKillOrder(productID, secKillID);
                if (currentQty >= Convert.ToInt32(secKillByProductId.Rows[0]["TotalQty"]) || currentQty >= Convert.ToInt32(secKillByProductId.Rows[0]["DailyQty"]))
                    throw new BeanException("您购买的秒杀商品已经秒杀完了!");
                if (OrderSecKill.CoutUserSecKill(secKillID, userId))
                {
                    throw new BeanException("对不起，你已经参加过此次的秒杀活动!");
                }
            }
        }

        /// <summary>
        /// 检查用户参加促销的次数
        /// </summary>
        private void CheckUserBuyPromotion()
        {
            // Runs only when some sale promotion is registered; then any entry GetUserPanicbuy
            // returns for the member blocks the order, whichever products it concerns.
            if (CartSalePromotion.Count > 0)
            {
                Dictionary<int, int> userSalePromotion = _productModule.GetUserPanicbuy(MemberTicket.Current.UserID);
                if (userSalePromotion.Count > 0)
                {
                    throw new BeanException(string.Format("您已参加过本次秒杀活动，不能重复购买秒杀商品!"));
                }
            }
        }

        /// <summary>
        /// 检查促销商品限购
        /// 1.在购物车库里修改可购买数量
        /// 2.订单处理检查
        /// </summary>
        private void CheckProductAllowNum()
        {
            if (CartSalePromotion.Count > 0)
            {
                // Each registered sale-promotion product found in both the cart and
                // GetProductAllowNum's map must not exceed its allowed number. A cart quantity of
                // 3 against 2 allowed throws with the product name.
                Dictionary<int, int> productAllowList = _productModule.GetProductAllowNum();
                if (productAllowList.Count > 0)
                {
                    foreach (var item in CartSalePromotion)
                    {
                        if (CartProducts.ContainsKey(item.Key) && productAllowList.ContainsKey(item.Key))
                        {
                            // ContainsKey was checked just above, so both FirstOrDefault lookups
                            // find their entry and act like indexers.
                            if (CartProducts.FirstOrDefault(p => p.Key == item.Key).Value > productAllowList.FirstOrDefault(p => p.Key == item.Key).Value)
                            {
                                String txt =
                                    "您选择的[{0}]商品已售完,请返回购物车重新选择.谢谢!";
                                throw new BeanException(string.Format(txt, Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == item.Key).ToSafeString("Product.ProductName")));
                            }
                                
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查优惠码商品状态
        /// </summary>
        private void CheckPromotionCodeProduct()
        {
            // A code whose CheckGroupCode count is 0 counts as expired. DeleteProduct removes the
            // product and its codes from PromotionCode while this loop enumerates it. The throw
            // must therefore follow at once, so the loop never advances over the changed
            // dictionary.
            foreach (var item in PromotionCode)
            {
                int p = _gpModule.CheckGroupCode(item.Key);
                if (p == 0)
                {
                    DeleteProduct(item.Value);
                    throw new BeanException(string.Format("您的优惠码【{0}】已失效,请重新选择商品", item.Key));
                }
            }
        }

        /// <summary>
        /// 取得某产品购买数量
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <returns>购买数量</returns>
        public virtual int GetProductNumber(int productID)
        {
            // Absent products count as 0, which makes every amount, weight and score derived for
            // them 0.
            if (!CartProducts.ContainsKey(productID))
            {
                return 0;
            }
            return CartProducts[productID];
        }

        /// <summary>
        /// 取得某组合产品购买数量
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        /// <returns>组合产品购买数量</returns>
        public virtual int GetGroupNumber(int groupID)
        {
            if (!CartGroupProducts.ContainsKey(groupID))
            {
                return 0;
            }
            return CartGroupProducts[groupID];
        }

        /// <summary>
        /// 是否有适配的赠品
        /// </summary>
        /// <param name="giftID"></param>
        /// <returns></returns>
        public virtual bool CartHasGift(int giftID)
        {
            // Checks the chosen gift ID only, not which product it was chosen under.
            return CartGifts.ContainsKey(giftID);
        }

        /// <summary>
        /// 是否有适配的促销赠品
        /// </summary>
        /// <param name="promotionActionID">促销行动</param>
        /// <returns></returns>
        public virtual bool CartHasPromotionGift(int promotionActionID)
        {
            return CartPromotionGifts.ContainsKey(promotionActionID);
        }

        #endregion Public Method

        #region Event

        /// <summary>
        /// 购物车产品改变事件
        /// </summary>
        public event EventHandler ShoppingCartProductChanged;

        /// <summary>
        /// 引发购物车产品改变事件
        /// </summary>
        public virtual void OnShoppingCartProductChanged()
        {
            // Offers are recomputed before handlers run because product changes move the totals
            // the thresholds use. Cookies are written last, so any change a handler makes to the
            // dictionaries is persisted too.
            _promotionGifts = GetPromotionGifts();
            if (ShoppingCartProductChanged != null)
            {
                ShoppingCartProductChanged(this, new EventArgs());
            }
            SetCookie();
        }

        /// <summary>
        /// 购物车赠品改变事件
        /// </summary>
        public event EventHandler ShoppingCartGiftChanged;

        /// <summary>
        /// 引发购物车赠品改变事件
        /// </summary>
        public virtual void OnShoppingCartGiftChanged()
        {
            // Unlike the product event, promotion gift offers are not recomputed here; handlers
            // run and then every cookie is rewritten.
            if (ShoppingCartGiftChanged != null)
            {
                ShoppingCartGiftChanged(this, new EventArgs());
            }
            SetCookie();
        }
        #endregion

        /// <summary>
        /// 检查购物车中产品的库存
        /// </summary>
        /// <param name="productView">产品查询视图</param>
        /// <param name="setNumber">购买数量</param>
        private void InventoryException(DataViewRecord productView, int setNumber)
        {
            // Validates and registers a view for setNumber units. A quantity over Inventory throws
            // first. Then AddPromotionProduct may register a BuyNumType 1 sale, CheckGroupBuy
            // enforces code limits, and CheckPanicbuyTotal enforces and registers panic-buy
            // limits. Registrations made before a later check throws are not undone. AddProduct,
            // SetProduct and AddPromotionCodeProduct store the new quantity only after this
            // returns.
            var inventory = productView.GetValue<int>("Inventory");
            var productName = productView.ToSafeString("Product.ProductName");
            //当添加的产品数量+购物车已有的产品数量>库存数量时抛出异常信息
            if (setNumber > inventory)
            {
                // Inventory 4 with setNumber 5 throws; AddProduct passes the combined quantity, so
                // 2 already in the cart plus 3 more reaches this.
                throw new BeanException(string.Format("【{0}】库存不足，无法提供{1}件商品", productName, setNumber));
            }
            //检查团购限量
            AddPromotionProduct(productView);
            CheckGroupBuy(productView, setNumber);
            CheckPanicbuyTotal(productView, setNumber);
        }
        /// <summary>
        /// 检查继续购买的商品是否符合团购携带优惠码
        /// </summary>
        /// <param name="productView"></param>
        /// <param name="setNum"></param>
        private void CheckGroupBuy(DataViewRecord productView, int setNum)
        {
            // Only views flagged GroupBuyProduct by GetPromotionCodeProduct are limited, and
            // AllowQuantity 0 means no limit. With AllowQuantity 3, a setNum of 4 throws and 3
            // passes.
            if (productView.ContainsKey("GroupBuyProduct"))
            {
                var allowQuantity = productView.GetValue<int>("SalePromotion.AllowQuantity");
                if (setNum > allowQuantity && allowQuantity != 0)
                {
                    var productName = productView.ToSafeString("Product.ProductName");
                    throw new BeanException(string.Format("【{0}】已在您的购物车中，此商品为团购商品，只能购买{1}件", productName, allowQuantity));
                }
            }
        }
        /// <summary>
        /// 重新定义与商品相关联的所有赠品信息
        /// </summary>
        /// <param name="productView"></param>
        private void AddPromotionProduct(DataViewRecord productView)
        {
            // Registers the product under sale ID 0 when its view has a SalePromotionID with
            // BuyNumType 1 and no product holds 0 yet. Later such products stay unregistered, and
            // CalcProductAmount prices them at full Price.
            if (productView.ContainsKey("SalePromotion.SalePromotionID"))
            {
                var productId = productView.GetValue<int>("Product.ProductID");
                if (!CartSalePromotion.ContainsValue(0) && productView.GetValue<int>("SalePromotion.BuyNumType") == 1)
                {
                    SalePromotions.Add(productId, 0);
                    CartSalePromotion.Add(productId, 0);
                }
            }
        }
        /// <summary>
        /// 检查促销秒杀商品限量
        /// </summary>
        /// <param name="productView"></param>
        /// <param name="setNumber"></param>
        private void CheckPanicbuyTotal(DataViewRecord productView, int setNumber)
        {
            // Panic-buy views are limited to AllowQuantity units per order, with 0 meaning
            // unlimited. On first pass the product is registered under its PanicbuyGroup ID; an
            // existing registration is kept.
            if (productView.ContainsKey("SalePromotion.PanicbuyGroup"))
            {
                var productName = productView.ToSafeString("Product.ProductName");
                var allowQuantity = productView.GetValue<int>("SalePromotion.AllowQuantity");
                var pId = productView.GetValue<int>("Product.ProductID");
                var buyNumType = productView.GetValue<int>("SalePromotion.BuyNumType");
                var salePromotionId = productView.GetValue<int>("SalePromotion.PanicbuyGroup");
                if (setNumber > allowQuantity && allowQuantity != 0)
                    throw new BeanException(string.Format("[{0}]为秒杀促销商品，每单限购{1}件商品", productName,allowQuantity));
                if (!CartSalePromotion.ContainsKey(pId))
                {
                    SalePromotions.Add(pId, salePromotionId);
                    CartSalePromotion.Add(pId, salePromotionId);
                }
            }
        }
        
        /// <summary>
        /// 检查产品库存
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <returns>true产品库存不足|false库存正常</returns>
        public bool ValidProductInventory(int productID)
        {
            // true means shortage; a product not in the cart reports false. 5 in the cart against
            // Inventory 3 gives true.
            DataViewRecord productView = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
            if (productView == null)
            {
                return false;
            }

            int inventory = productView.GetValue<int>("Inventory");
            int productNumber = GetProductNumber(productID);
            return (productNumber > inventory);
        }

        /// <summary>
        /// 检查组合产品库存
        /// </summary>
        /// <param name="productDataView">组合产品查询视图</param>
        /// <returns>ture产品库存不足|false库存正常</returns>
        public bool ValidGroupInventory(DataViewRecord productDataView)
        {
            // Checks one component view: group count × ProductQuantity against its Inventory, so 3
            // groups × 2 = 6 against 5 is short. A null view reports false. The
            // ProductGroup.GroupID value must be in the cart, because the dictionary indexer
            // throws KeyNotFoundException otherwise.
            if (productDataView == null)
            {
                return false;
            }
            var groupID = productDataView.GetValue<int>("ProductGroup.GroupID");
            int groupNumber = CartGroupProducts[groupID]; //产品组的数量

            var inventory = productDataView.GetValue<int>("Inventory");
            var number = productDataView.GetValue<int>("ProductGroup.ProductQuantity");
            var temporaryNum = groupNumber * number;
            return (temporaryNum > inventory);
        }

        /// <summary>
        /// 检查赠品库存
        /// </summary>
        /// <param name="giftViewData">赠品查询视图</param>
        /// <returns>ture产品库存不足|false库存正常</returns>
        public bool ValidGiftInventory(DataViewRecord giftViewData)
        {
            if (giftViewData == null)
            {
                return false;
            }

            var inventory = giftViewData.GetValue<int>("Inventory");
            var number = giftViewData.GetValue<int>("Total.GiftQuantity");

            //添加礼品卡类型检查
            var productType = giftViewData.GetValue<int>("Product.SaleType");
            // Views with SaleType 3 report enough stock before any quantity comparison.
            if (productType == 3)
                return false;
            return (number > inventory);
        }

        /// <summary>
        /// 检查促销赠品库存
        /// </summary>
        /// <param name="promotionGiftView">促销赠品查询视图</param>
        /// <returns>ture促销赠品库存不足|false促销赠品库存正常</returns>
        public bool ValidPromotionGiftInventory(DataViewRecord promotionGiftView)
        {
            if (promotionGiftView == null)
            {
                return false;
            }
            var inventory = promotionGiftView.GetValue<int>("Inventory");
            var number = promotionGiftView.GetValue<int>("PromotionAction.GiftProductQuantity");

            // true when GiftProductQuantity exceeds Inventory; AddPromotionGift uses this to
            // refuse a gift.
            return (number > inventory);
        }

        /// <summary>
        /// 删除产品
        /// </summary>
        /// <param name="productID">产品ID</param>
        public virtual void DeleteProduct(int productID)
        {
            // Removes every trace of the product: quantity, gifts chosen under it, its view, its
            // gift offers, its sale registration, bound promotion codes and its flash-sale entry.
            // It then raises the product event, which recomputes promotion gifts and rewrites
            // cookies. Each removal tolerates an unknown ID.
            CartProducts.Remove(productID);
            // Gift IDs are collected with ToList before removal, because a dictionary cannot be
            // modified while it is being enumerated.
            foreach (int giftID in CartGifts.Where(g => g.Value == productID).Select(g => g.Key).ToList()) CartGifts.Remove(giftID);
            DataViewRecord productView = Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
            if (productView != null)
            {
                Products.Remove(productView);
            }
            ProductGifts.Remove(productID);
            CartSalePromotion.Remove(productID);
            SalePromotions.Remove(productID);
            DeletePromotionCodeProduct(productID, null);
            SecKillProduct.Remove(productID);
            OnShoppingCartProductChanged();
        }

        protected virtual void ResetProductGifts(DataViewRecord productView, int number)
        {
            // Refreshes a product's gift offers for a new quantity. When stock covers it,
            // GetGiftProduct's list replaces the old one, or the entry is removed if the list is
            // empty; Price 20 × 4 units asks for gifts on amount 80 and quantity 4. When stock
            // falls short, the previous offers stay. Choices in CartGifts are left as they are.
            int productID = productView.GetValue<int>("Product.ProductID");
            var inventory = productView.GetValue<int>("Inventory");
            if (number <= inventory)//购物车库存不足，则赠品不计入购物车
            {
                decimal productPrice = productView.GetValue<decimal>("Price");
                decimal amount = number * productPrice;
                IList<DataViewRecord> giftList = _productModule.GetGiftProduct(productID, amount, number);
                if (giftList != null && giftList.Count > 0)
                {
                    if (ProductGifts.ContainsKey(productID))
                    {
                        ProductGifts[productID] = giftList;
                    }
                    else
                    {
                        ProductGifts.Add(productID, giftList);
                    }
                }
                else
                {
                    ProductGifts.Remove(productID);
                }
            }
        }

        /// <summary>
        /// 添加产品
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <param name="number">购买数量</param>
        public virtual void AddProduct(int productID, int number)
        {
            // Adds number units, at least 1. An existing product is checked with the combined
            // quantity, say 2 + 3 = 5, and its view is re-run through GetPromotionCodeProduct so
            // expired codes drop and code limits refresh. A new product loads through
            // GetSaleProduct and is ignored if none returns. The change event fires either way.
            if (number < 1)
            {
                number = 1;
            }

            if (CartProducts.ContainsKey(productID))
            {
                var newNumber = CartProducts[productID] + number; //累加购买数量
                //检查库存
                DataViewRecord productView =
                    Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
                productView = GetPromotionCodeProduct(productView);
                InventoryException(productView, newNumber);

                // The quantity is stored only after InventoryException has passed, so a rejected
                // add leaves the previous quantity.
                CartProducts[productID] = newNumber;
                //赠品
                ResetProductGifts(productView, newNumber);
            }
            else
            {
                DataViewRecord productView = _productModule.GetSaleProduct(productID);
                if (productView != null)
                {
                    productView = GetPromotionCodeProduct(productView);
                    InventoryException(productView, number);
                    CartProducts.Add(productID, number);
                    Products.Add(productView);
                    //赠品
                    this.ResetProductGifts(productView, number);
                }
            }
            OnShoppingCartProductChanged();
        }

        /// <summary>
        /// 添加秒杀商品
        /// </summary>
        public void AddSecKillProduct(int productId, decimal secKillPrice, int secKillId)
        {
            // If the product is already a flash-sale item, only its flash-sale ID is replaced, and
            // that branch raises no change event and writes no cookie. Otherwise any ordinary
            // quantity is dropped and the product re-enters at quantity 1, with MaxQtyPerUser 1
            // and the given price, unless the view already has a SecKillPrice.
            if (SecKillProduct.ContainsKey(productId))
            {
                SecKillProduct[productId] = secKillId;
            }
            else
            {
                if (CartProducts.ContainsKey(productId)) CartProducts.Remove(productId);
                var promotionView = _productModule.GetSaleProduct(productId);
                if (promotionView != null)
                {
                    if (promotionView.ContainsKey("SecKillProduct.MaxQtyPerUser")) promotionView["SecKillProduct.MaxQtyPerUser"] = 1; else promotionView.Add("SecKillProduct.MaxQtyPerUser", 1);
                    if (!promotionView.ContainsKey("SecKillProduct.SecKillPrice")) promotionView.Add("SecKillProduct.SecKillPrice", secKillPrice);
                    if (!promotionView.ContainsKey("SecKillProduct")) promotionView.Add("SecKillProduct", true);
                    // An exception here reaches the caller after the ordinary quantity has already
                    // been removed from CartProducts.
                    InventoryException(promotionView, 1);
                    CartProducts.Add(productId, 1);
                    Products.Add(promotionView);
                    if (!SecKillProduct.ContainsKey(productId)) SecKillProduct.Add(productId, secKillId);
                    ResetProductGifts(promotionView, 1);
                }
                OnShoppingCartProductChanged();
            }
        }
        /// <summary>
        /// 重设产品数量
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <param name="number">购买数量</param>
        public virtual void SetProduct(int productID, int number)
        {
            // Same as AddProduct except the quantity replaces the stored one: setting 2 on a
            // product holding 5 checks and stores 2.
            if (number < 1)
            {
                number = 1;
            }

            if (CartProducts.ContainsKey(productID))
            {
                //检查库存
                DataViewRecord productView =
                    Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
                productView = GetPromotionCodeProduct(productView);
                InventoryException(productView, number);
                CartProducts[productID] = number;

                //赠品
                ResetProductGifts(productView, number);
            }
            else
            {
                DataViewRecord productView = _productModule.GetSaleProduct(productID);
                if (productView != null)
                {
                    productView = GetPromotionCodeProduct(productView);
                    InventoryException(productView, number);
                    CartProducts.Add(productID, number);
                    Products.Add(productView);
                    //赠品
                    ResetProductGifts(productView, number);
                }
            }
            OnShoppingCartProductChanged();
        }
     
        /// <summary>
        /// 添加优惠码产品
        /// </summary>
        /// <param name="promotionCode">优惠码</param>
        public virtual void AddPromotionCodeProduct(string promotionCode)
        {
            // Codes are upper-cased to match the keys restored from the cookie, and a code already
            // in the cart is ignored. GetPromotionProduct maps product ID to quantity, and only
            // its first entry is used. The code is registered before the stock check; if
            // InventoryException throws, the code stays in memory but the cookie-writing change
            // event is skipped.
            promotionCode = promotionCode.ToUpper();
            if (!CartPromotionCode.ContainsKey(promotionCode))
            {
                Dictionary<int, int> dicCode = _gpModule.GetPromotionProduct(promotionCode);
                if (dicCode.Count > 0)
                {
                    int productID = dicCode.FirstOrDefault().Key;
                    int number = dicCode.FirstOrDefault().Value;
                    CartPromotionCode.Add(promotionCode, productID);
                    PromotionCode.Add(promotionCode, productID);
                    if (CartProducts.ContainsKey(productID))
                    {
                        var newNumber = CartProducts[productID] + number; //累加购买数量
                        //检查库存
                        DataViewRecord productView =
                            Products.FirstOrDefault(p => p.GetValue<int>("Product.ProductID") == productID);
                        productView = GetPromotionCodeProduct(productView);
                        // For a product already in the cart, the view's AllowQuantity replaces the
                        // combined quantity when present. GetPromotionCodeProduct sets it to the
                        // summed counts of the product's codes, so codes worth 1 and 2 make the
                        // quantity 3 whatever it was before.
                        if (productView.ContainsKey("SalePromotion.AllowQuantity"))
                            newNumber = productView.GetValue<int>("SalePromotion.AllowQuantity");
                        InventoryException(productView, newNumber);
                        CartProducts[productID] = newNumber;
                        //赠品
                        ResetProductGifts(productView, newNumber);
                    }
                    else
                    {
                        DataViewRecord productView = _productModule.GetSaleProduct(productID);
                        if (productView != null)
                        {
                            productView = GetPromotionCodeProduct(productView);
                            InventoryException(productView, number);
                            CartProducts.Add(productID, number);
                            Products.Add(productView);
                            //赠品
                            ResetProductGifts(productView, number);
                        }
                    }
                    OnShoppingCartProductChanged();
                }
            }
        }

        /// <summary>
        /// 删除的优惠码产品
        /// </summary>
        /// <param name="productID">产品ID</param>
        /// <param name="promotionCode">优惠码</param>
        public virtual void DeletePromotionCodeProduct(int productID, string promotionCode)
        {
            // With a code, removes only that code. With null or empty, removes every code bound to
            // productID; the keys are copied with ToArray first, because removing entries while
            // enumerating the dictionary would throw.
            if (!string.IsNullOrEmpty(promotionCode))
            {
                CartPromotionCode.Remove(promotionCode);
                PromotionCode.Remove(promotionCode);
            }
            else
            {
                if (CartPromotionCode.ContainsValue(productID))
                {
                    var cartPromotionCodeArray =
                        CartPromotionCode.Where(p => p.Value == productID).Select(c => c.Key).ToArray();

                    foreach (var item in cartPromotionCodeArray)
                    {
                        CartPromotionCode.Remove(item);
                        PromotionCode.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// 添加组合产品
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        /// <param name="number">购买数量</param>
        public virtual void AddGroup(int groupID, int number)
        {
            // Adds number groups, at least 1, so 2 in the cart plus 3 gives 5. No inventory check
            // runs here. A group GetProductGroup does not return is ignored, but the change event
            // still fires.
            if (number < 1)
            {
                number = 1;
            }

            if (CartGroupProducts.ContainsKey(groupID))
            {
                CartGroupProducts[groupID] = CartGroupProducts[groupID] + number; //累加购买数量
            }
            else
            {
                ProductGroup productGroup = _productModule.GetProductGroup(groupID);
                if (productGroup != null)
                {
                    CartGroupProducts.Add(groupID, number);
                    ProductGroups.Add(productGroup);
                    IList<DataViewRecord> groupProducts = _productModule.GetGroupProducts(groupID);
                    if (groupProducts != null)
                    {
                        ProductGroupProducts.Add(groupID, groupProducts);
                    }
                }
            }
            OnShoppingCartProductChanged();
        }

        /// <summary>
        /// 重设组合产品数量
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        /// <param name="number">购买数量</param>
        public virtual void SetGroup(int groupID, int number)
        {
            // Replaces the stored group count instead of adding to it; otherwise behaves like
            // AddGroup.
            if (number < 1)
            {
                number = 1;
            }

            if (CartGroupProducts.ContainsKey(groupID))
            {
                CartGroupProducts[groupID] = number;
            }
            else
            {
                ProductGroup productGroup = _productModule.GetProductGroup(groupID);
                if (productGroup != null)
                {
                    CartGroupProducts.Add(groupID, number);
                    ProductGroups.Add(productGroup);
                    IList<DataViewRecord> groupProducts = _productModule.GetGroupProducts(groupID);
                    if (groupProducts != null)
                    {
                        ProductGroupProducts.Add(groupID, groupProducts);
                    }
                }
            }
            OnShoppingCartProductChanged();
        }

        /// <summary>
        /// 删除组合产品
        /// </summary>
        /// <param name="groupID">组合产品ID</param>
        public virtual void DeleteGroup(int groupID)
        {
            // Removes the count, the group and its components together, keeping the three group
            // collections aligned as CalcGroupUnitPrice expects; the change event fires even for
            // an unknown group.
            if (CartGroupProducts.ContainsKey(groupID))
            {
                CartGroupProducts.Remove(groupID);
                ProductGroup productGroup = ProductGroups.FirstOrDefault(pg => pg.ProductGroupID == groupID);
                if (productGroup != null)
                {
                    ProductGroups.Remove(productGroup);
                }
                ProductGroupProducts.Remove(groupID);
            }
            OnShoppingCartProductChanged();
        }

        /// <summary>
        /// 添加赠品
        /// </summary>
        /// <param name="giftID">赠品ID</param>
        /// <param name="productID">有赠品的产品ID</param>
        public virtual void AddGift(int giftID, int productID)
        {
            // A gift is chosen only if the product currently offers it. CartGifts is keyed by gift
            // ID, so choosing the same gift under another product moves it there instead of adding
            // a second entry. Once the product has offers, the gift event fires even if the gift
            // was not found.
            if (!ProductGifts.ContainsKey(productID))
            {
                return;
            }
            DataViewRecord giftView = ProductGifts[productID].FirstOrDefault(pg => pg.GetValue<int>("ProductGift.GiftID") == giftID);
            if (giftView != null)
            {
                if (CartGifts.ContainsKey(giftID))
                {
                    CartGifts[giftID] = productID;
                }
                else
                {
                    CartGifts.Add(giftID, productID);
                }
            }
            OnShoppingCartGiftChanged();
        }

        /// <summary>
        /// 删除赠品
        /// </summary>
        /// <param name="giftID">赠品ID</param>
        public virtual void DeleteGift(int giftID)
        {
            if (CartGifts.ContainsKey(giftID))
            {
                CartGifts.Remove(giftID);
            }
            OnShoppingCartGiftChanged();
        }

        /// <summary>
        /// 添加促销赠品
        /// </summary>
        /// <param name="promotionActionID">促销行动Id</param>
        public virtual void AddPromotionGift(int promotionActionID)
        {
            // Only one exchange gift per order: replacing the gift of an already chosen action is
            // allowed, but choosing a second action throws. Stock is checked first, so a short
            // gift throws even when already chosen. The stored value is the action's
            // GiftProductID. An action not currently offered is ignored.
            DataViewRecord giftView = PromotionGifts.FirstOrDefault(pdv => pdv.GetValue<int>("PromotionAction.PromotionActionID") == promotionActionID);
            if (giftView != null)
            {
                if (ValidPromotionGiftInventory(giftView))
                {
                    string giftName = giftView.ToSafeString("Product.ProductName");
                    throw new BeanException(string.Format("赠品【{0}】库存不足", giftName));
                }
                if (CartPromotionGifts.ContainsKey(promotionActionID))
                {
                    CartPromotionGifts[promotionActionID] = giftView.GetValue<int>("PromotionAction.GiftProductID");
                }
                else
                {
                    if (CartPromotionGifts.Count > 0)
                    {
                        throw new BeanException("对不起，每笔订单只能换购一种赠品");
                    }
                    CartPromotionGifts.Add(promotionActionID, giftView.GetValue<int>("PromotionAction.GiftProductID"));
                }
            }
            OnShoppingCartGiftChanged();
        }

        /// <summary>
        /// 删除促销赠品
        /// </summary>
        /// <param name="promotionActionID">促销行动Id</param>
        public virtual void DeletePromotionGift(int promotionActionID)
        {
            if (CartPromotionGifts.ContainsKey(promotionActionID))
            {
                CartPromotionGifts.Remove(promotionActionID);
            }
            OnShoppingCartGiftChanged();
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        public virtual void ClearCart()
        {
            // Empties every dictionary and list and expires the promotion-action cookie by sending
            // it back dated 30 days in the past. It then writes all cart cookies empty.
            CartProducts.Clear();
            Products.Clear();
            CartGifts.Clear();
            ProductGifts.Clear();
            CartPromotionGifts.Clear();
            PromotionGifts.Clear();
            CartGroupProducts.Clear();
            ProductGroups.Clear();
            ProductGroupProducts.Clear();
            CartSalePromotion.Clear();
            SalePromotions.Clear();
            CartPromotionCode.Clear();
            PromotionCode.Clear();
            SecKillProduct.Clear();
            if (System.Web.HttpContext.Current.Request.Cookies[CookieName.PromotionActionCookieName] != null)
            {
                HttpCookie actionCookie = System.Web.HttpContext.Current.Request.Cookies[CookieName.PromotionActionCookieName];
                actionCookie.Expires = DateTime.Now.AddDays(-30);
                System.Web.HttpContext.Current.Response.Cookies.Add(actionCookie);
            }
            SetCookie();
        }

        /// <summary>
        /// 计算增加了优惠码后的金额
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public virtual String GetPromotionCodeProductBuyPrice(int productID)
        {
            // A product bound to a promotion code shows a fixed label saying payment is made on
            // the group-buying site. Others show ￥ and CalcProductAmount to two decimals, such as
            // ￥210.00.
            if (this.CartPromotionCode.ContainsValue(productID))
                return "团购网站付款";
            return "￥" + this.CalcProductAmount(productID).ToString("F2");
        }
        /// <summary>
        /// Distinct makes a product bound to two codes subtract its amount only once: 300 minus one
        /// such product worth 80 gives 220.
        /// </summary>
        public virtual decimal decreasePrice(decimal totalPrice)
        {
            foreach (var id in CartPromotionCode.Values.Distinct())
            {
                totalPrice -= CalcProductAmount(id);
            }
            return totalPrice;
        }
        /// <summary>
        /// 获取产品价格
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public string GetProductPrice(DataViewRecord product)
        {
            // Builds the display price text, which may contain an HTML line break, following the
            // CalcProductAmount rules for which price applies.
            int productId = product.GetValue<int>("Product.ProductID");
            decimal productPrice = product.GetValue<decimal>("Price");
            decimal salePromotionPrice = 0.00m;
            int productNumber = GetProductNumber(productId);
            int qty = 0;
            StringBuilder sb = new StringBuilder();
            if (product.ContainsKey("SalePromotion.SalePromotionPrice"))
            {
                salePromotionPrice = product.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                if (product.GetValue<int>("SalePromotion.BuyNumType") == 1)
                {
                    if (SalePromotions.ContainsKey(productId))
                    {
                            qty = product.GetValue<int>("SalePromotion.AllowQuantity");
                            if (qty == 0) qty = productNumber;
                            if (productNumber > qty && salePromotionPrice > 0.00m)
                            {
                                sb.AppendFormat("促销价：￥{0} X {1}", salePromotionPrice, qty);
                                sb.Append("<br />");
                                sb.AppendFormat("原　价：￥{0} X {1}", productPrice, (productNumber - qty));
                            }
                            else
                                sb.AppendFormat("￥{0}", salePromotionPrice);
                    }
                    else
                        sb.AppendFormat("￥{0}", productPrice);
                }
                else
                {
                    sb.AppendFormat("￥{0}", salePromotionPrice);
                }
            }
            else if (product.ContainsKey("SecKillProduct.SecKillPrice"))
            {
                decimal secKillPrice = product.GetValue<decimal>("SecKillProduct.SecKillPrice");
                // A flash-sale price on the view is shown only while the product is still
                // registered in SecKillProduct; otherwise Price is shown.
                if (SecKillProduct.ContainsKey(productId))
                {
                    sb.AppendFormat("￥{0}", secKillPrice);
                }
                else
                    sb.AppendFormat("￥{0}", productPrice);
            }
            else
            {
                sb.AppendFormat("￥{0}", productPrice);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取订单配送费用
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderDeliverFee(int userAddressID)
        {
            // Returns the delivery fee table for an address after cart adjustments. The total is
            // CalcTotalAmountALL without promotion-code deductions, and the weight is
            // CalcTotalWeight rounded up to whole kilograms, so 1.55 becomes 2.
            decimal totalPrice = CalcTotalAmountALL();
            decimal weight = Math.Ceiling(CalcTotalWeight());

            decimal freeDistanceDeliverFee = new decimal(0.00);

            Dictionary<int, decimal> freeidPrice = new Dictionary<int, decimal>();
            Dictionary<int, decimal> impItemFee = new Dictionary<int, decimal>();
            // Carts holding flash-sale items, as seen on the shared Current instance, get no
            // free-shipping products, so the free-shipping branch below never applies to them.
            if (Current.SecKillProduct.Count == 0)
            {
                impItemFee = _productModule.CheckFreeShippingProduct(userAddressID);
            }
            bool isVoucherContainBJ = false;
            // minPayment starts at 10 and falls to the lowest per-product fee among free-shipping
            // products: fees 8 and 5 leave 5, and a single fee of 12 leaves 10.
            decimal minPayment = new decimal(10);
            foreach (var p in Products)
            {
                int id = p.GetValue<int>("Product.ProductID");

                //1.首单免配送费
                if (impItemFee.ContainsKey(id) && totalPrice >= 99)
                {
                    // A product counts as free-shipping only when the cart total reaches 99. Its
                    // fee is recorded, and its weight in grams, UnitWeight × quantity, accumulates
                    // in freeDistanceDeliverFee.
                    freeidPrice.Add(impItemFee.FirstOrDefault(f => f.Key == id).Key, impItemFee.FirstOrDefault(f => f.Key == id).Value);
                    freeDistanceDeliverFee += p.GetValue<decimal>("Product.UnitWeight") * GetProductNumber(id);
                    if (impItemFee.FirstOrDefault(f => f.Key == id).Value < minPayment)
                    {
                        minPayment = impItemFee.FirstOrDefault(f => f.Key == id).Value;
                    }
                }
                //是否有优惠码
                if (CartPromotionCode.ContainsValue(id))
                {
                    // Only products bound to a promotion code trigger the area lookup; the flag is
                    // set when any area of the address has AreaID 1.
                    var areas = BizModule.CreateModule<UserAddressModule>().GetAreasList(userAddressID);
                    var c = areas.Where(a => a.AreaID == 1).Count();
                    if (c > 0)
                        isVoucherContainBJ = true;//优惠码
                }
            }

            // A negative total is clamped to 0, so the lookups and the zero check below treat the
            // order as free.
            if (totalPrice < 0)
            {
                totalPrice = new decimal(0.00);
            }
            DataTable dtFee;
            //2.获取本身的配送费用
            if (Current.SecKillProduct.Count == 0)
            {
                dtFee = _orderModule.GetDeliveryAddressFee(userAddressID, totalPrice, weight);
            }
            else
            {
                // With flash-sale items, the fee lookup uses 1 as the order total instead of the
                // cart total.
                dtFee = _orderModule.GetDeliveryAddressFee(userAddressID, new decimal(1), weight);
            }
            //非99元配送费
            DataTable dtFee401 = new DataTable();
            if (Current.SecKillProduct.Count == 0)
            {
                // A second fee table is looked up for the free-shipping items' weight alone,
                // converted to whole kilograms, so 1200 g becomes 2.
                dtFee401 = _orderModule.GetDeliveryAddressFee(userAddressID, totalPrice, Math.Ceiling(freeDistanceDeliverFee / new decimal(1000)));
            }
            // Base price defaults to 10 and otherwise takes the first fee row's BasePrice
            // converted to an integer.
            decimal basePrice = new decimal(10);
            if (dtFee.Rows.Count != 0)
            {
                basePrice = (decimal)Convert.ToInt32(dtFee.AsEnumerable().FirstOrDefault()["BasePrice"]);
            }
            //3.处理优惠码0和免配送费 产品不足99元
            if (totalPrice == new decimal(0.00))
            {
                // A zero total sets every fee to 0, and this branch takes precedence over the
                // free-shipping and promotion-code adjustments.
                foreach (var item in dtFee.Rows)
                {
                    var row = (DataRow)item;
                    row["DeliverFee"] = new decimal(0.00);
                }
            }
            else if (freeidPrice.Count > 0)
            {
                // Rows of the two tables are paired by index, so dtFee401 needs at least as many
                // rows. A zero fee becomes minPayment. Otherwise row401's BasePrice is replaced by
                // minPayment, so 18 − 12 + 5 = 11. Results below 0.1 become 0.1, and nothing
                // changes when basePrice is 0 or less.
                for (int i = 0; i < dtFee.Rows.Count; i++)
                {
                    DataRow row = dtFee.Rows[i];
                    DataRow row401 = dtFee401.Rows[i];
                    if (basePrice > new decimal(0.00))
                    {
                        if ((decimal)row["DeliverFee"] == new decimal(0))
                        {
                            row["DeliverFee"] = ((decimal)row["DeliverFee"]) + minPayment;
                        }
                        else
                            row["DeliverFee"] = (decimal)(row["DeliverFee"]) - (decimal)(row401["BasePrice"]) + minPayment;
                        if ((decimal)row["DeliverFee"] < new decimal(0.1)) row["DeliverFee"] = new decimal(0.1);
                    }
                }
            }
            else if (isVoucherContainBJ)
            {
                // Applies only without free-shipping items: an area-1 address with a
                // promotion-code product has basePrice deducted from each fee, so 15 − 10 = 5,
                // with no lower bound.
                foreach (var item in dtFee.Rows)
                {
                    var row = (DataRow)item;
                    row["DeliverFee"] = (decimal)(row["DeliverFee"]) - basePrice;
                }
            }
            return dtFee;
        }

        public decimal GetOrderDeliverFee(int userAddressID, int deliverID)
        {
            var dtFee = GetOrderDeliverFee(userAddressID);
            // Picks the row whose DeliverID matches; a missing row returns 0 instead of throwing.
            var deliverFee = dtFee.AsEnumerable().FirstOrDefault(d => Convert.ToInt32(d["DeliverID"]) == deliverID)?["DeliverFee"];
            if (deliverFee != null)
                return Convert.ToDecimal(deliverFee);
            return new decimal(0.00);
        }

        /// <summary>
        /// 获取订单配送费用
        /// </summary>
        /// <returns></returns>
        public decimal GetOrderDeliverFee(string areaName)
        {
            // Area-name variant: it uses the exact kilogram weight and treats free-shipping
            // products as such at any total. It passes their lowest fee, or -1 when there are
            // none, to GetDeliveryAreaFee along with the fixed argument 2.
            var totalPrice = CalcTotalAmountALL();
            var weight = CalcTotalWeight();

            Dictionary<int, decimal> impItemFee = _productModule.CheckFreeShippingProduct(areaName);
            Dictionary<int, decimal> freeidPrice = new Dictionary<int, decimal>();

            foreach (var p in Products)
            {
                int id = p.GetValue<int>("Product.ProductID");
                if (impItemFee.ContainsKey(id))
                {
                    freeidPrice.Add(impItemFee.FirstOrDefault(f => f.Key == id).Key, impItemFee.FirstOrDefault(f => f.Key == id).Value);
                }
            }
            decimal minPayment = -1;
            if (freeidPrice.Count > 0)
                minPayment = freeidPrice.Values.Min();
            return _orderModule.GetDeliveryAreaFee(areaName, 2, totalPrice, weight, minPayment);
        }

        /// <summary>
        /// 修改团购产品数据视图
        /// </summary>
        /// <param name="product">提交的产品对象</param>
        /// <returns></returns>
        public virtual DataViewRecord GetPromotionCodeProduct(DataViewRecord product)
        {
            // Adjusts a view in place for its promotion codes and returns the same instance. Each
            // bound code is re-checked with CheckGroupCode; a code returning 0 is removed, and all
            // counts are summed. A non-zero sum becomes AllowQuantity and adds the GroupBuyProduct
            // flag, so counts 2 and 0 give AllowQuantity 2 and drop the second code. Products
            // without codes return unchanged.
            string promotionCode = null;
            var productID = product.GetValue<int>("Product.ProductID");
            if (CartPromotionCode.ContainsValue(productID))
            {
                var accountNumber = 0;
                // The matching pairs are copied with ToList so DeletePromotionCodeProduct can
                // remove codes while the loop runs.
                var promotionCodeArray = CartPromotionCode.Where(p => p.Value == productID).ToList();
                foreach (KeyValuePair<string, int> pCode in promotionCodeArray)
                {
                    promotionCode = pCode.Key;
                    if (!String.IsNullOrEmpty(promotionCode))
                    {
                        var number = _gpModule.CheckGroupCode(promotionCode);
                        accountNumber += number;
                        if (number == 0) DeletePromotionCodeProduct(pCode.Value, pCode.Key);
                    }
                }
                if (accountNumber != 0)// 修改团购产品数量为优惠码限量售卖产品数量
                {
                    if (product.ContainsKey("SalePromotion.AllowQuantity")) product["SalePromotion.AllowQuantity"] = accountNumber; else product.Add("SalePromotion.AllowQuantity", accountNumber);
                    if (!product.ContainsKey("GroupBuyProduct")) product.Add("GroupBuyProduct", true);
                }
            }
            return product;
        }

        #region Private Method

        /// <summary>
        /// Writes all seven cart cookies to the response, one key=value pair per dictionary entry,
        /// replacing what the browser holds; an empty dictionary writes an empty cookie. Five
        /// cookies last CookieExpires days, the flash-sale cookie one hour and the promotion-code
        /// cookie three hours.
        /// </summary>
        protected void SetCookie()
        {
            HttpCookie cart = new HttpCookie(ProductCookieName);
            cart.Expires = DateTime.Now.AddDays(CookieExpires);
            foreach (KeyValuePair<int, int> pair in CartProducts)
            {
                cart.Values.Add(pair.Key.ToString(), pair.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(cart);

            HttpCookie group = new HttpCookie(GroupCookieName);
            group.Expires = DateTime.Now.AddDays(CookieExpires);
            foreach (KeyValuePair<int, int> pgroup in CartGroupProducts)
            {
                group.Values.Add(pgroup.Key.ToString(), pgroup.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(group);

            HttpCookie gift = new HttpCookie(GiftCookieName);
            gift.Expires = DateTime.Now.AddDays(CookieExpires);
            foreach (KeyValuePair<int, int> pgift in CartGifts)
            {
                gift.Values.Add(pgift.Key.ToString(), pgift.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(gift);

            //促销换赠品;
            HttpCookie pAction = new HttpCookie(PromotionCookieName);
            pAction.Expires = DateTime.Now.AddDays(CookieExpires);
            foreach (KeyValuePair<int, int> pmAction in CartPromotionGifts)
            {
                pAction.Values.Add(pmAction.Key.ToString(), pmAction.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(pAction);

            HttpCookie dSalePromotion = new HttpCookie(SalePromotion);
            dSalePromotion.Expires = DateTime.Now.AddDays(CookieExpires);
            foreach (KeyValuePair<int, int> pdiscount in CartSalePromotion)
            {
                dSalePromotion.Values.Add(pdiscount.Key.ToString(), pdiscount.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(dSalePromotion);

            HttpCookie s = new HttpCookie(SecKillPromotion);
            s.Expires = DateTime.Now.AddHours(1);
            foreach (KeyValuePair<int, int> sec in SecKillProduct)
            {
                s.Values.Add(sec.Key.ToString(), sec.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(s);

            //促销码;
            HttpCookie dPromotionCode = new HttpCookie(PromotionCodeCookieName);
            dPromotionCode.Expires = DateTime.Now.AddHours(3);
            foreach (KeyValuePair<string, int> pCode in CartPromotionCode)
            {
                // Codes are upper-cased, then encrypted with Encrypt3DES under EncodeKEY, matching
                // the Decrypt3DES and ToUpper step in Initialize.
                dPromotionCode.Values.Add(PageBase.Encrypt3DES(pCode.Key.ToUpper(), EncodeKEY), pCode.Value.ToString());
            }
            System.Web.HttpContext.Current.Response.Cookies.Add(dPromotionCode);
            
        }
        #endregion
    }
}
