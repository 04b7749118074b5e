/*
 * A script-callable web service that changes the visitor's cart through
 * ShoppingCartManager.Current, which holds the cart state. The first group of methods applies a
 * change and then renders the TopShopCart or ShopCartDetail control to an HTML string, so the
 * client can swap in the refreshed fragment. The second group applies the same changes and returns
 * nothing. In both groups, add methods ignore quantities of zero or less, update methods treat
 * such a quantity as a delete, and array adds add one unit per entry.
 */
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using TemplateBuilder = Dalravik.WebUI.TemplateBuilder;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using ElroVia.Product;
using Dalravik.WebUI;

namespace ElroVia.WebService
{
    /// <summary>
    /// ShopCartWebService 的摘要说明
    /// </summary>
    [WebServiceAttribute(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ShopCartWebService : System.Web.Services.WebService
    {
        #region 带返回Html调用的方法
        /// <summary>
        /// Read-only: loads TopShopCart.ascx and returns its rendered markup without touching the
        /// cart.
        /// </summary>
        [WebMethod(Description = "读取顶部Mini购物车HTML")]
        public string GetTopShopCartHtml()
        {
            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车产品，返回顶部Mini购物车HTML")]
        public string DeleteTopProduct(int productID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteProduct(productID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加产品数量到购物车，返回顶部Mini购物车HTML")]
        public string AddTopProductNum(int productID, int num)
        {
            // A num of zero or less is ignored, but the mini cart is still rendered, so the caller
            // always gets HTML back; for example, num = -2 leaves the cart unchanged.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddProduct(productID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加指定产品到购物车当中，返回顶部Mini购物车HTML")]
        public string AddTopProductArray(int[] productsID)
        {
            // Adds quantity 1 per array entry, so [5, 5, 7] adds product 5 twice and product 7
            // once; a null array throws before anything is rendered.
            for (int i = 0; i < productsID.Length; i++)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddProduct(productsID[i], 1);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "更新购物车产品的数量，返回顶部Mini购物车HTML")]
        public string UpdateTopProductNum(int productID, int num)
        {
            // Unlike the add methods, a num of zero or less deletes the product. A positive num
            // goes to SetProduct, so num = 3 sets that quantity instead of adding 3.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteProduct(productID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetProduct(productID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车中产品组合，返回顶部Mini购物车HTML")]
        public string DeleteTopGroup(int groupID)
        {
            // The group counterpart of DeleteTopProduct, acting on a product combination id.
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteGroup(groupID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加产品组合到购物车中，返回顶部Mini购物车HTML")]
        public string AddTopGroupNum(int groupID, int num)
        {
            // Only a positive num reaches AddGroup; otherwise the mini cart is rendered unchanged.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddGroup(groupID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "更新产品组合的数量，返回顶部Mini购物车HTML")]
        public string UpdateTopGroupNum(int groupID, int num)
        {
            // Zero or less removes the whole group; a positive num goes to SetGroup.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteGroup(groupID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetGroup(groupID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "清空购物车，返回顶部Mini购物车HTML")]
        public string ClearTopShopCart()
        {
            // The render runs after ClearCart, so the returned HTML reflects the emptied cart.
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.ClearCart();

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/TopShopCart.ascx");

            return shopCart.RenderToHtml();
        }

        /// <summary>
        /// This and the following methods mirror the mini-cart ones but render ShopCartDetail.ascx,
        /// the full cart fragment.
        /// </summary>
        [WebMethod(Description = "读取购物车页面的HTML片段")]
        public string GetShopCartHtml()
        {
            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车产品，返回购物车页面的HTML片段")]
        public string DeleteShopCartProduct(int productID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteProduct(productID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加产品数量到购物车，返回购物车页面的HTML片段")]
        public string AddShopCartProduct(int productID, int num)
        {
            // Same positive-only guard as AddTopProductNum; the detail fragment is rendered either
            // way.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddProduct(productID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "更新购物车产品的数量，返回购物车页面的HTML片段")]
        public string UpdateShopCartProductNum(int productID, int num)
        {
            // Zero or less deletes the product; a positive num sets its quantity through
            // SetProduct.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteProduct(productID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetProduct(productID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车产品组合，返回购物车页面的HTML片段")]
        public string DeleteShopCartGroup(int groupID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteGroup(groupID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加产品组合数量到购物车，返回购物车页面的HTML片段")]
        public string AddShopCartGroup(int groupID, int num)
        {
            // Only a positive num reaches AddGroup; the detail fragment is returned either way.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddGroup(groupID, num);
            }
            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "更新购物车产品组合的数量，返回购物车页面的HTML片段")]
        public string UpdateShopCartGroupNum(int groupID, int num)
        {
            // Zero or less deletes the group; a positive num goes to SetGroup.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteGroup(groupID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetGroup(groupID, num);
            }

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");
            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加整单赠品到购物车，返回购物车页面的HTML片段")]
        public string AddShopCartPromotionGift(int promotionActionID)
        {
            // A whole-order gift is keyed by the promotion action id rather than by a product id.
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.AddPromotionGift(promotionActionID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车中整单赠品，返回购物车页面的HTML片段")]
        public string DeleteShopCartPromotionGift(int promotionActionID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeletePromotionGift(promotionActionID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "增加赠品到购物车，返回购物车页面的HTML片段")]
        public string AddShopCartGift(int giftID, int productID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            // The gift is added with the product it belongs to, while DeleteShopCartGift takes
            // only the gift id.
            ShopCart.AddGift(giftID, productID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "删除购物车中赠品，返回购物车页面的HTML片段")]
        public string DeleteShopCartGift(int giftID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteGift(giftID);

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }

        [WebMethod(Description = "清除购物车，返回购物车页面的HTML片段")]
        public string ClearShopCart()
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.ClearCart();

            TemplateAscx shopCart = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/ShopCart/ShopCartDetail.ascx");

            return shopCart.RenderToHtml();
        }
        #endregion

        #region 不带返回Html调用的方法
        /// <summary>
        /// These methods return nothing; a caller that needs fresh markup must then call
        /// GetTopShopCartHtml or GetShopCartHtml.
        /// </summary>
        [WebMethod(Description = "删除购物车的产品")]
        public void DeleteProduct(int productID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteProduct(productID);
        }

        [WebMethod(Description = "增加指定数量产品到购物车中")]
        public void AddProductNum(int productID, int num)
        {
            // Quantities of zero or less are ignored without any error.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddProduct(productID, num);
            }
        }

        [WebMethod(Description = "更新购物车中产品的数量")]
        public void UpdateProductNum(int productID, int num)
        {
            // Zero or less deletes the product; a positive num sets its quantity.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteProduct(productID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetProduct(productID, num);
            }
        }

        [WebMethod(Description = "增加指定产品到购物车当中")]
        public void AddProductArray(int[] productsID)
        {
            // One unit per entry, so repeated ids accumulate; a null array throws.
            for (int i = 0; i < productsID.Length; i++)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddProduct(productsID[i], 1);
            }
        }

        [WebMethod(Description = "删除购物车中产品组合")]
        public void DeleteGroup(int groupID)
        {
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.DeleteGroup(groupID);
        }

        [WebMethod(Description = "增加产品组合到购物车中")]
        public void AddGroupNum(int groupID, int num)
        {
            // Only a positive num reaches AddGroup.
            if (num > 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.AddGroup(groupID, num);
            }
        }

        [WebMethod(Description = "更新产品组合的数量")]
        public void UpdateGroupNum(int groupID, int num)
        {
            // Zero or less deletes the group; a positive num goes to SetGroup.
            if (num <= 0)
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.DeleteGroup(groupID);
            }
            else
            {
                ShoppingCartManager ShopCart = ShoppingCartManager.Current;
                ShopCart.SetGroup(groupID, num);
            }
        }

        [WebMethod(Description = "清除购物车")]
        public void Clear()
        {
            // Empties the whole cart, including groups and gifts, as far as ClearCart covers them.
            ShoppingCartManager ShopCart = ShoppingCartManager.Current;
            ShopCart.ClearCart();
        }
        #endregion
    }
}
