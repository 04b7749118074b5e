/*
 * Renders the order confirmation step from the session's ShoppingCartManager. Page_Load first
 * guards SecKill orders by session flags, then binds the cart products, payment and invoice types,
 * gifts and product groups. It picks the last saved address to show its view and delivery fees, or
 * shows an address editor when there is none. The repeaters' ItemDataBound handlers switch stock
 * placeholders per row, and IsShowInvoice, CalcProductAmount and GetCCBPromotionPrice read the
 * same cart state and return values for display.
 */
namespace ElroVia.Product
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Configuration;
    using System.Web;

    public class ConfirmOrder : PageBase
    {
        protected HtmlResource cssRefProductDetail;
        protected HtmlResource cssRefSaleFlow;
        protected HtmlResource jsRefValid;
        protected HtmlResource jsRefMyValid;
        protected HtmlResource jsRefOrderAddress;
        protected HtmlResource jsRefArea;
        protected HtmlResource jsRefOrder;
        protected PlaceHolder phOrderAddress;
        protected PlaceHolder phDeliverAndFee;
        /// <summary>
        /// Starts true; Page_Load turns it false when any sale promotion has a nonzero value or the
        /// cart holds SecKill products.
        /// </summary>
        public bool UsePromotionCode = true;
        protected System.Web.UI.WebControls.Panel pnlInventory;
        protected Repeater rptPaymentType;
        protected Repeater rptInvoiceType;
        protected Repeater rptProducts;
        protected Repeater rptShoppingCartGroup;
        protected Repeater rptPromotionGifts;
        /// <summary>
        /// UserAddressID of the address shown, set only when the user has at least one saved
        /// address; otherwise it stays 0.
        /// </summary>
        protected int CurrentUserAddressID;
        /// <summary>
        /// Filled only for a signed-in, non-anonymous user; stays 0 otherwise.
        /// </summary>
        protected decimal CurrentBalance = 0;
        protected ShoppingCartManager ScManager
        {
            get { return ShoppingCartManager.Current; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When no entry is nonzero, FirstOrDefault yields a default pair whose Value is 0, so
            // this is true only if every promotion value is 0 or there are none.
            UsePromotionCode = ScManager.SalePromotions.FirstOrDefault(p => p.Value != 0).Value == 0;

            //秒杀下单限制
            if (ScManager.SecKillProduct.Count > 0) UsePromotionCode = false;
            #region 秒杀

            // A cart with SecKill products needs all three session markers; a missing one sends
            // the visitor to the site root and stops the page before anything is bound.
            if (ScManager.SecKillProduct.Count > 0)
            {
                if (Session[Dalravik.Framework.Web.SessionName.SecKillSeesionName] == null) { Response.Redirect(VirtualPathUtility.ToAbsolute("~/")); return; }
                if (Session[Dalravik.Framework.Web.SessionName.ValiCalResultSessionName] == null) { Response.Redirect(VirtualPathUtility.ToAbsolute("~/")); return; }
                if (Session[Dalravik.Framework.Web.SessionName.ValiCalResultOKSessionName] == null) { Response.Redirect(VirtualPathUtility.ToAbsolute("~/")); return; }
            }
            #endregion

            this.rptProducts.DataSource = ScManager.Products;
            this.rptProducts.DataBind();
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            IList<OrderPaymentType> paymentTypeList = orderModule.GetPaymentType();

            UserInforModule userInforModule = BizModule.CreateModule<UserInforModule>();
            // Users joined through Alipay are limited to the Alipay type and types 1 and 2.
            if (userInforModule.CheckJointUser("Alipay", MemberTicket.Current.UserID))
            {
                paymentTypeList = paymentTypeList.Where(p => p.OrderPaymentTypeID == (int)PayMentTypes.alipay || p.OrderPaymentTypeID == 1 || p.OrderPaymentTypeID == 2).ToList();
            }

            //如果是团购,就不提供货到付款选项
            for (int i = 0; i < ScManager.Products.Count; i++)
			{
                // One matching product is enough: types 1 and 2 are dropped for the whole order
                // and the loop stops. Together with the Alipay filter above, such a user keeps
                // only the Alipay type, and only if its ID is above 2.
                if(ScManager.Products[i].GetValue<int>("Product.SaleType")==4|| ScManager.Products[i].ContainsKey("GroupBuyProduct") || !UsePromotionCode || ScManager.Products[i].ContainsKey("SecKillProduct"))
                {
                    paymentTypeList = paymentTypeList.Where(p => p.OrderPaymentTypeID > 2).ToList();
                    break;
                }
			}

            this.rptPaymentType.DataSource = paymentTypeList;
            this.rptPaymentType.DataBind();

            //如果当前无赠品或当前活动商品赠品,则隐藏
            if (!ScManager.HasPromotionGifts())
            {
                this.rptPromotionGifts.Visible = false;
            }
            else
            {
                this.rptPromotionGifts.Visible = true;
                //促销赠品列表
                this.rptPromotionGifts.DataSource = ScManager.PromotionGifts;
                this.rptPromotionGifts.DataBind();
            }

            // Hidden when the cart has no product groups; otherwise bound, and each group's
            // products are filled in by rptShoppingCartGroup_ItemDataBound.
            if (ScManager.ProductGroups.Count < 1)
            {
                this.rptShoppingCartGroup.Visible = false;
            }
            else
            {
                this.rptShoppingCartGroup.Visible = true;
                this.rptShoppingCartGroup.DataSource = ScManager.ProductGroups;
                this.rptShoppingCartGroup.DataBind();
            }

            //发票类型列表
            this.rptInvoiceType.DataSource = orderModule.GetInvoiceType();
            this.rptInvoiceType.DataBind();


            IList<UserAddress> addList = OrderAddressManager.Current.GetAddressList();
            //配送地址列表
            if (addList != null && addList.Count > 0)
            {
                // The last address in the list is taken as the current one; its ID also selects
                // the delivery-fee table handed to DeliverAndFee.ascx through ControlParamter.
                UserAddress ad = addList.LastOrDefault();
                CurrentUserAddressID = ad.UserAddressID;
                TemplateAscx addrAscx = (TemplateAscx)LoadControl("~/ControlTemplate/Order/AddressView.ascx");
                addrAscx.ControlParamter.Add("CurrentAddress", ad);

                this.phOrderAddress.Controls.Add(addrAscx);
                DataTable dt = ScManager.GetOrderDeliverFee(ad.UserAddressID);
                TemplateAscx deliverAscx = (TemplateAscx)LoadControl("~/ControlTemplate/Order/DeliverAndFee.ascx");
                deliverAscx.ControlParamter.Add("DeliverFeeData", dt);
                phDeliverAndFee.Controls.Add(deliverAscx);
            }
            else
            {
                // The editor gets no parameters here, so its AddressList is null and its repeater
                // shows no rows.
                TemplateAscx addrAscx = (TemplateAscx)LoadControl("~/ControlTemplate/Order/AddressEditor.ascx");

                this.phOrderAddress.Controls.Add(addrAscx);
            }

            //当前用余额
            if (MemberTicket.Current.UserID != MemberTicket.AnonymousUser.UserID && HttpContext.Current.User.Identity.IsAuthenticated)
            {
                UserInfor user = userInforModule.GetUserInfo(MemberTicket.Current.UserID);
                CurrentBalance = user.Balance;
            }
            IsShowInventory();
        }

        //判断是否支持发票
        protected string IsShowInvoice()
        {
            // Returns an inline style attribute for the markup; with any SecKill product in the
            // cart the invoice block is hidden but still takes its space.
            if(ScManager.SecKillProduct.Count>0)return " style=\"visibility:hidden;\"";
            else return "";
        }

        /// <summary>
        /// 计算商品的金额
        /// </summary>
        /// <param name="productItem">产品</param>
        /// <returns>计算后的金额</returns>
        protected decimal CalcProductAmount(DataViewRecord productItem)
        {
            // A null record counts as zero.
            if (productItem == null)
                return 0.00m;
            int productID = productItem.GetValue<int>("Product.ProductID");
            //--商品数量
            int num = ScManager.GetProductNumber(productID);
            //--商品价格
            decimal price = productItem.GetValue<Decimal>("Price");
            //获取当前购物车项

            if (productItem.ContainsKey("SalePromotion.SalePromotionPrice"))
            {
                //---活动的购买方式为每单
                if (productItem.GetValue<int>("SalePromotion.BuyNumType") == 1)
                {
                    // A per-order promotion applies only to products listed in SalePromotions; if
                    // the product is missing, control falls to the end and charges the regular
                    // price for every unit.
                    if (ScManager.SalePromotions.ContainsKey(productID))
                    {
                        decimal promotionTotal = 0.00m;
                        //---可以参加优惠的件数
                        int promotion = productItem.GetValue<int>("SalePromotion.AllowQuantity");
                        //---优惠价格
                        decimal promotionPrice = productItem.GetValue<decimal>("SalePromotion.SalePromotionPrice");
                        // An AllowQuantity of 0 means every purchased unit gets the promotion
                        // price. With AllowQuantity 2, promotion price 80, price 100 and quantity
                        // 3, the total is 80*2 + 100*1 = 260; with quantity 2 it is 160.
                        if (promotion == 0) promotion = num;
                        //---购买件数大于限定优惠的数量
                        if (num > promotion)
                            promotionTotal = promotionPrice * promotion + price * (num - promotion);
                        else
                            //--购买的件数在优惠范围内
                            promotionTotal = promotionPrice * num;
                        return promotionTotal;
                    }
                }
                //--活动购买方式为全部
                else
                    price = productItem.GetValue<decimal>("SalePromotion.SalePromotionPrice");
            }

            // Reached in three cases: items with no promotion, the all-units mode where price was
            // replaced by the promotion price, and per-order items absent from SalePromotions.
            return num * price;
        }

        /// <summary>
        /// 判断是否出现不配送区域
        /// </summary>
        protected void IsShowInventory()
        {
            int count = ScManager.Products.Count;//获取产品别表 
            
            // An empty cart skips the warehouse query and leaves pnlInventory's visibility
            // unchanged.
            if (count != 0)
            {
                int[] productIDs = new int[count];
                for (int i = 0; i < count; i++)
                {
                    productIDs[i] = ScManager.Products[i].GetValue<int>("Product.ProductID");
                }

                //后台不可配送区域
                int userArea = (int)ElroVia.Users.UserArea.Current.WareHouse;
                var classInfo = BizModule.CreateModule<ProductModule>().GetProdcutWareHouse(productIDs, userArea);

                if (classInfo.Count() > 0)
                {
                    pnlInventory.Visible = true;
                }
            }
        }


        /// <summary>
        /// Header, footer and separator rows are skipped. Each group row gets its own inner
        /// rptProduct bound to that group's products; a group with no entry in ProductGroupProducts
        /// leaves the inner repeater unbound.
        /// </summary>
        protected void rptShoppingCartGroup_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Repeater rptProduct = e.Item.FindControl("rptProduct") as Repeater;
                ProductGroup pg = e.Item.DataItem as ProductGroup;

                if (ShoppingCartManager.Current.ProductGroupProducts.ContainsKey(pg.ProductGroupID))
                {
                    rptProduct.DataSource = ShoppingCartManager.Current.ProductGroupProducts[pg.ProductGroupID];
                    rptProduct.DataBind();
                }
            }
        }

        /// <summary>
        /// When ValidProductInventory returns true the row shows phNoInventory. Otherwise it shows
        /// phHasInventory and, if the product has gifts in ProductGifts, binds them to the row's
        /// rptProductGifts.
        /// </summary>
        protected void rptProducts_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Repeater rptProductGifts = e.Item.FindControl("rptProductGifts") as Repeater;

                DataViewRecord data = e.Item.DataItem as DataViewRecord;
                int productID = data.GetValue<int>("Product.ProductID");

                PlaceHolder phNoInventory = e.Item.FindControl("phNoInventory") as PlaceHolder;
                PlaceHolder phHasInventory = e.Item.FindControl("phHasInventory") as PlaceHolder;

                if (ShoppingCartManager.Current.ValidProductInventory(productID))
                {
                    phNoInventory.Visible = true;
                    phHasInventory.Visible = false;
                }
                else
                {
                    phHasInventory.Visible = true;
                    phNoInventory.Visible = false;

                    if (ScManager.ProductGifts.ContainsKey(productID))
                    {
                        rptProductGifts.DataSource = ScManager.ProductGifts[productID];
                        rptProductGifts.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// Same placeholder switch as for products, decided by ValidGroupInventory on the whole row
        /// record.
        /// </summary>
        protected void rptGroupProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                PlaceHolder phNoInventory = e.Item.FindControl("phNoInventory") as PlaceHolder;
                PlaceHolder phHasInventory = e.Item.FindControl("phHasInventory") as PlaceHolder;
                DataViewRecord data = e.Item.DataItem as DataViewRecord;
                if (ShoppingCartManager.Current.ValidGroupInventory(data))
                {
                    phNoInventory.Visible = true;
                    phHasInventory.Visible = false;
                }
                else
                {
                    phHasInventory.Visible = true;
                    phNoInventory.Visible = false;
                }
            }
        }

        /// <summary>
        /// Same switch for promotion gift rows, using ValidPromotionGiftInventory.
        /// </summary>
        protected void rptPromotionGifts_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                PlaceHolder phNoInventory = e.Item.FindControl("phNoInventory") as PlaceHolder;
                PlaceHolder phHasInventory = e.Item.FindControl("phHasInventory") as PlaceHolder;
                DataViewRecord data = e.Item.DataItem as DataViewRecord;
                if (ShoppingCartManager.Current.ValidPromotionGiftInventory(data))
                {
                    phNoInventory.Visible = true;
                    phHasInventory.Visible = false;
                }
                else
                {
                    phHasInventory.Visible = true;
                    phNoInventory.Visible = false;
                }
            }
        }

        /// <summary>
        /// 对刷建行信用卡用户，计算CCB促销价并在购物车减去该差价
        /// </summary>
        /// <returns></returns>
        public decimal GetCCBPromotionPrice()
        {
            // decimal.Parse throws when the Discount setting is missing or not a number; a rate of
            // exactly 1 returns 0 before any product lookup.
            decimal rate = decimal.Parse(ConfigurationManager.AppSettings["Discount"]);
            decimal sum = 0;
            if (rate == 1)
                return sum;
            // Maps product IDs to their CCB price; it is loaded once and reused for each cart
            // line.
            var saleProductPrice = BizModule.CreateModule<Dalravik.Framework.BizModule.ProductModule>().GetCCBSalePrice();//参加自动活动的商品
            int productID;
            int num;
            // With promotion price 85, CCB price 80 and quantity 3, a line adds (85-80)*3 = 15,
            // while a promoted line without a CCB price adds nothing.
            foreach (var product in ScManager.Products)
            {
                productID = product.GetValue<int>("Product.ProductID");
                num = ScManager.GetProductNumber(productID);
                // A single SecKill product in the cart makes the whole result 0, even after
                // earlier lines were summed.
                if(ScManager.SecKillProduct.ContainsKey(productID))return 0;
                // Products with a bank sale price get their unit-price difference for each unit.
                // Other non-promoted items get rate-based savings. For example, price 100,
                // quantity 2 and rate 0.9 give 100*2*0.1 = 20.
                if (saleProductPrice.ContainsKey(productID))
                {
                    //--建行自动参与活动商品
                    if (!product.ContainsKey("SalePromotion.SalePromotionPrice"))
                        sum += (product.GetValue<decimal>("Price") - saleProductPrice[productID]) * num;
                    else
                        sum += (product.GetValue<decimal>("SalePromotion.SalePromotionPrice") - saleProductPrice[productID]) * num;
                }
                else if (!product.ContainsKey("SalePromotion.SalePromotionPrice"))
                    sum += product.GetValue<decimal>("Price") * num * (1 - rate);
            }
            // Math.Round uses banker's rounding by default: 12.345 becomes 12.34 and 12.355
            // becomes 12.36.
            return Math.Round(sum,2);
        }
    }
}
