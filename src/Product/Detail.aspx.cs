/*
 * Applies a cart action taken from the query string and then sends the browser to the cart page.
 * Lazily cached properties parse the action name, product id, quantity, id list, gift id and
 * promotion codes. Page_Load switches on the action and calls the matching
 * ShoppingCartManager.Current method; flash-sale additions are first checked against session
 * entries and the product's quantity limits. A BeanException from a cart call is kept in
 * BeanException for display. The redirect to ShoppingCart.aspx happens only when a set parameter
 * was given and no error message was recorded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.Web;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Service;
using System.Data;
using Dalravik.DB.Entity;

namespace ElroVia.Product
{
    public partial class ShoppingCart : Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// Values of the set query parameter; names are matched after lower-casing, and a numeric
        /// string also parses, so set=3 selects add_array.
        /// </summary>
        public enum ShoppingCartSet
        {
            none = 0,
            add = 1,
            delete = 2,
            add_array = 3,
            add_group = 4,
            delete_group = 5,
            add_gift = 6,
            delete_gift = 7,
            add_promotion = 8,
            delete_promotion = 9,
            add_promotioncode = 10,
            add_promotionarray = 11,
            clear = 12,
            addsec = 13
        }


        /// <summary>
        /// -1 means not read yet; the getter replaces it with the parsed id, or with 0 when id is
        /// missing or not a number, because int.TryParse writes 0 on failure.
        /// </summary>
        private int _commodityID = -1;

        //商品ProductID
        protected int CommodityID
        {
            get
            {
                // A negative id such as id=-5 parses back to -5 and stays below zero, so it is
                // re-parsed on each access with the same result.
                if (_commodityID < 0)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                    {
                        int.TryParse(Request.QueryString["id"], out _commodityID);
                    }
                    else
                    {
                        _commodityID = 0;
                    }
                }


                return _commodityID;
            }
        }

        private int[] _commodityArray = null;
        protected int[] CommodityArray
        {
            get
            {
                if (_commodityArray == null)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["array"]))
                    {
                        string[] sVals = Request.QueryString["array"].Split(',');
                        // Each comma-separated entry becomes an int, with unparsable or empty
                        // entries turning into 0: array=3,x,,5 gives [3, 0, 0, 5].
                        _commodityArray = Array.ConvertAll<string, int>(sVals, delegate(string valID)
                            {
                                int key = 0;
                                int.TryParse(valID, out key);
                                return key;
                            });


                    }
                    else
                    {
                        _commodityArray = new int[0];
                    }
                }


                return _commodityArray;
            }
        }

        /// <summary>
        /// Same -1 sentinel scheme as _commodityID, read from gpid and used only by add_gift.
        /// </summary>
        private int _giftProductID = -1;
        protected int GiftProductID
        {
            get
            {
                if (_giftProductID < 0)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["gpid"]))
                    {
                        int.TryParse(Request.QueryString["gpid"], out _giftProductID);
                    }
                    else
                    {
                        _giftProductID = 0;
                    }
                }


                return _giftProductID;
            }
        }

        private ShoppingCartSet? _shoppingCartSetting = null;
        protected ShoppingCartSet ShoppingCartSetting
        {
            get
            {
                if (_shoppingCartSetting == null)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["set"]))
                    {
                        try
                        {
                            // ToLower makes set=ADD and set=Add both map to add. A name that is
                            // not in the enum throws ArgumentException and falls back to none. A
                            // number outside the enum, such as 99, parses without error and
                            // matches no case in the switch.
                            _shoppingCartSetting = (ShoppingCartSet)Enum.Parse(typeof(ShoppingCartSet), Request.QueryString["set"].ToLower());
                        }
                        catch (ArgumentException)
                        {
                            _shoppingCartSetting = ShoppingCartSet.none;//忽略以上错误信息，设定成为none值
                        }
                        catch
                        {
                            throw;
                        }
                    }
                    else
                    {
                        _shoppingCartSetting = ShoppingCartSet.none;
                    }
                }


                return _shoppingCartSetting.Value;
            }
        }

        private int _addNumber = -1;
        protected int AddNumber
        {
            get
            {
                if (_addNumber < 0)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["num"]))
                    {
                        // A number below 1 is kept: adding it deletes the product or group.
                        if (!int.TryParse(Request.QueryString["num"], out _addNumber))
                        {
                            // A non-numeric num such as num=abc falls back to 1 instead of the 0
                            // that TryParse leaves behind.
                            _addNumber = 1;
                        }
                    }
                    else
                    {
                        _addNumber = 1;
                    }
                }


                return _addNumber;
            }
        }

        private string _promotionCode = null;
        protected string PromotionCode
        {
            // Unlike the other properties this one is not cached: every read looks at proCode
            // again and overwrites the field, giving null when it is missing.
            get
            {
                if (!string.IsNullOrEmpty(Request.QueryString["proCode"]))
                {
                    _promotionCode = Request.QueryString["proCode"];
                }
                else
                {
                    _promotionCode = null;
                }

                return _promotionCode;
            }
        }

        private string[] _promotionArray = null;
        protected string[] PromotionArray
        {
            get
            {
                if (_promotionArray == null)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["codearray"]))
                    {
                        // Entries are kept as raw strings, empties included; the
                        // add_promotionarray case skips empty ones and upper-cases the rest.
                        _promotionArray = Request.QueryString["codearray"].Split(',');
                    }
                    else
                    {
                        _promotionArray = new string[0];
                    }
                }


                return _promotionArray;
            }
        }



        /// <summary>
        /// Return link for the cart page. It starts at the application root and is replaced by the
        /// referrer's path and query only when the referrer lies under that root. The flash-sale
        /// checks may later point it at the flash-sale page.
        /// </summary>
        protected string BackUrl { get; set; }

        /// <summary>
        /// Message from a failed cart action; when it stays empty after a set request, Page_Load
        /// redirects to the cart page.
        /// </summary>
        protected string BeanException { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                BackUrl = VirtualPathUtility.ToAbsolute("~/");
                if (Request.UrlReferrer != null)
                {
                    // For an application mounted at /shop/, a referrer of
                    // /shop/Product/Detail.aspx?id=7 is kept as the back link, while a page
                    // outside /shop/ leaves BackUrl at /shop/.
                    if (Request.UrlReferrer.AbsolutePath.StartsWith(BackUrl))
                    {
                        BackUrl = Request.UrlReferrer.PathAndQuery;
                    }
                }
                try
                {
                    switch (ShoppingCartSetting)
                    {
                        case ShoppingCartSet.add:
                            if (AddNumber < 1)
                            {//添加数量小于1时表示删除
                                ShoppingCartManager.Current.DeleteProduct(CommodityID);

                            }
                            else
                            {
                                ShoppingCartManager.Current.AddProduct(CommodityID, AddNumber);
                            }
                            break;
                        case ShoppingCartSet.delete:
                            ShoppingCartManager.Current.DeleteProduct(CommodityID);
                            break;
                        case ShoppingCartSet.add_array:
                            // Calls SetProduct for every listed id with the same AddNumber. Unlike
                            // the add case, a quantity below 1 is passed on rather than routed to
                            // DeleteProduct, and an absent array makes the loop body never run.
                            for (int i = 0; i < CommodityArray.Length; i++)
                            {
                                //设置时数量为AddNumber
                                ShoppingCartManager.Current.SetProduct(CommodityArray[i], AddNumber);
                            }
                            break;
                        case ShoppingCartSet.add_group:
                            if (AddNumber < 1)
                            {
                                //添加数量小于1时表示删除
                                ShoppingCartManager.Current.DeleteGroup(CommodityID);
                            }
                            else
                            {
                                ShoppingCartManager.Current.SetGroup(CommodityID, AddNumber);
                            }
                            break;
                        case ShoppingCartSet.addsec:
                            {
                                #region 秒杀前台检查
                                // Without a secKillId nothing is added, and since no error is
                                // recorded the page still redirects to the cart.
                                if (!string.IsNullOrEmpty(Request.QueryString["secKillId"]))
                                {
                                    //如果秒杀资格信息不完整，则返回秒杀页面
                                    if (Session[SessionName.SecKillSeesionName] == null)
                                    {
                                        // All three session entries must exist before the stock
                                        // checks run; a missing one records the same message and
                                        // points BackUrl at the flash-sale page, which also stops
                                        // the redirect.
                                        BeanException = string.Format("请您返回秒杀页面重新提交");
                                        BackUrl = VirtualPathUtility.ToAbsolute("~/Promotion/PromotionSecKill.aspx");
                                    }
                                    else if (Session[SessionName.ValiCalResultSessionName] == null)
                                    {
                                        BeanException = string.Format("请您返回秒杀页面重新提交");
                                        BackUrl = VirtualPathUtility.ToAbsolute("~/Promotion/PromotionSecKill.aspx");
                                    }
                                    else if (Session[SessionName.ValiCalResultOKSessionName] == null)
                                    {
                                        BeanException = string.Format("请您返回秒杀页面重新提交");
                                        BackUrl = VirtualPathUtility.ToAbsolute("~/Promotion/PromotionSecKill.aspx");
                                    }
                                    else
                                    {
                                        DataTable secKillData = SecKillService.GetSecKillByProductId(CommodityID, Convert.ToInt32(Request.QueryString["secKillId"]));
                                        // No row for this product and secKillId means nothing can
                                        // be added.
                                        if (secKillData.Rows.Count == 0)
                                        {
                                            BeanException = "您添加的商品已经被秒杀了";
                                        }
                                        else
                                        {
                                            //秒杀订单数
                                            int perdayCount = Dalravik.DB.Service.OrderSecKill.CountSecKillOrder(CommodityID, Convert.ToInt32(Request.QueryString["secKillId"]));
                                            // The same order count is tested against both limits,
                                            // so the smaller one decides: with TotalQty 100,
                                            // DailyQty 20 and 20 orders counted, the product is
                                            // refused.
                                            if (perdayCount >= Convert.ToInt32(secKillData.Rows[0]["TotalQty"])
                                                || perdayCount >= Convert.ToInt32(secKillData.Rows[0]["DailyQty"]))//每日数量,总数
                                            {
                                                BeanException = string.Format("您添加的商品已经被秒杀了");

                                            }
                                            else
                                            {
                                                // The product is added with the SecKillPrice from
                                                // the first matching row and the secKillId from the
                                                // query string.
                                                ShoppingCartManager.Current.AddSecKillProduct(CommodityID, Convert.ToDecimal(secKillData.Rows[0]["SecKillPrice"]), Convert.ToInt32(Request.QueryString["secKillId"]));
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            break;
                        case ShoppingCartSet.delete_group:
                            ShoppingCartManager.Current.DeleteGroup(CommodityID);
                            break;
                        case ShoppingCartSet.clear:
                            ShoppingCartManager.Current.ClearCart();
                            break;
                        case ShoppingCartSet.add_gift:
                            // CommodityID and GiftProductID come from id and gpid; both default to
                            // 0 when absent.
                            ShoppingCartManager.Current.AddGift(CommodityID, GiftProductID);
                            break;
                        case ShoppingCartSet.delete_gift:
                            ShoppingCartManager.Current.DeleteGift(CommodityID);
                            break;
                        case ShoppingCartSet.add_promotion:
                            ShoppingCartManager.Current.AddPromotionGift(CommodityID);
                            break;
                        case ShoppingCartSet.delete_promotion:
                            ShoppingCartManager.Current.DeletePromotionGift(CommodityID);
                            break;
                        case ShoppingCartSet.add_promotioncode:
                            // PromotionCode is passed as given, possibly null, while the array
                            // case below upper-cases each code.
                            ShoppingCartManager.Current.AddPromotionCodeProduct(PromotionCode);
                            break;
                        case ShoppingCartSet.add_promotionarray:
                            foreach (string promCode in PromotionArray)
                            {
                                if (string.IsNullOrEmpty(promCode))
                                {
                                    continue;
                                }
                                ShoppingCartManager.Current.AddPromotionCodeProduct(promCode.ToUpper());
                            }
                            break;
                    }
                }
                catch (Dalravik.Framework.BizModule.BeanException ex)
                {
                    // Only BeanException is turned into a message; any other exception from the
                    // cart calls propagates out of Page_Load.
                    BeanException = ex.Message;
                }
            }
            // This check sits outside the postback test, so it runs on every request: a request
            // carrying set with no recorded error ends in a redirect to the cart page, and
            // Response.Redirect ends the current response.
            if (!string.IsNullOrEmpty(Request.QueryString["set"]) && string.IsNullOrEmpty(BeanException))
                Response.Redirect(VirtualPathUtility.ToAbsolute("~/Product/ShoppingCart.aspx"));
        }
    }
}
