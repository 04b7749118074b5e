/*
 * Script-callable web methods for checkout that build and persist orders, validate coupons and
 * group-purchase vouchers, and return address and delivery fragments as rendered HTML. CreateOrder
 * reads the current shopping cart for amounts, weight, score and details, runs the same coupon
 * checks as ValidPromotionCode, subtracts coupon, account balance and bank-payment discounts, and
 * saves everything through OrderModule. Follow-up work runs only once the order has an ID, and
 * then in a fixed order: coupon use, flash-sale records, clearing the cart, commission and
 * group-buy rows, and the bank discount row. Every order path finishes by queueing a notification
 * mail for the current member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using Dalravik.DB.Service;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using ElroVia.Product;
using ElroVia.Users;
using System.Configuration;
using System.Text.RegularExpressions;

namespace ElroVia.WebService
{
    /// <summary>
    /// OrderWebService 的摘要说明
    /// </summary>
    [System.Web.Script.Services.ScriptService]
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class OrderWebService : System.Web.Services.WebService
    {
        protected const string COOKIE_ORDER_ADDRESS = "Anonymous_Order_Address";

        /// <summary>
        /// Each pattern matches a whole 11-digit string that starts with 1, with a fixed set of
        /// second and third digits; GetTelePhoneLocation tests them in turn to pick a label.
        /// </summary>
        public const string PATTERN_CMCMOBILENUM = @"^1(3[4-9]|5[012789]|8[78])\d{8}$";
        public const string PATTERN_CTCMOBILENUM = @"^1([35]3|8[09])\d{8}$";
        public const string PATTERN_CUTMOBILENUM = @"^1(3[0-2]|5[56]|8[56])\d{8}$";
        public const string PATTERN_CDMAMOBILENUM = @"^1[35]3\d{8}$";

        /// <summary>
        /// Queues an order notice in mail group "2000" to the current member's email, with no
        /// attachment, to be sent now; the mail service gets the order and user IDs as a
        /// query-string style key.
        /// </summary>
        protected void SendOrderMail(int orderID)
        {
            string toGroupId = "2000";//下单通知分组ID;
            string toEmail = MemberTicket.Current.Email;//发送到的邮箱地址
            string attachedFile = "";//附件
            string keyData = "OrderID=" + orderID + "&UserID=" + MemberTicket.Current.UserID;//发送邮件内容
            DateTime sendTime = DateTime.Now.ToLocalTime();//发送时间

            MailService.AddMailToSend(toGroupId, toEmail, attachedFile, keyData, sendTime);
        }

        //重载下单通知（充值）
        protected void SendOrderMail(int orderID, string telephone)
        {
            string toGroupId = "2000";//下单通知分组ID;
            string toEmail = MemberTicket.Current.Email;//发送到的邮箱地址
            string attachedFile = "";//附件
            // The recharge version also puts the phone number into the key, e.g.
            // "OrderID=5&TelePhone=13400000000&UserID=7".
            string keyData = "OrderID=" + orderID + "&TelePhone=" + telephone + "&UserID=" + MemberTicket.Current.UserID;//发送邮件内容
            DateTime sendTime = DateTime.Now.ToLocalTime();//发送时间

            MailService.AddMailToSend(toGroupId, toEmail, attachedFile, keyData, sendTime);
        }

        /// <summary>
        /// 创建一个购物车商品的订单
        /// </summary>
        [WebMethod]
        public int CreateOrder(byte paymentType, int userAddress, byte deliverID, string requestTime, string requestContent, decimal useBalance, string code, bool useInvoice, byte invoiceType, string invoiceTitle)
        {
            // All amounts below come from this one cart instance, which is cleared once the order
            // is saved.
            var cart = ShoppingCartManager.Current;
            // 检查下单请求是否有效
            cart.CheckSubmitOrder();
            // The module saves the order and also answers the coupon lookups and use checks below.
            OrderModule module = BizModule.CreateModule<OrderModule>();
            //订单金额
            decimal orderAmount = cart.CalcTotalAmount();
            //产品重量
            decimal totalWeight = cart.CalcTotalWeight();
            //计算订单配送费用
            decimal deliverFee = cart.GetOrderDeliverFee(userAddress, deliverID);
            //计算购物车中商品的积分
            int orderSocre = cart.CalcTotalSocre();

            //优惠金额
            decimal promotionAmount = 0;
            //优惠券编号
            string promotionCode = string.Empty;
            //验证优惠券信息
            if (!string.IsNullOrEmpty(code))
            {
                // Every check of the coupon page (use limit, gifts, exchanges) holds for the order too.
                ValidPromotionCode(code);
                // ValidPromotionCode has already refused anonymous users and coupons that are used
                // up or clash with gifts or exchanges; the remaining checks are run again here on
                // the same cart.
                PromotionCode promotionEntity = module.GetPromotionCode(code);
                if (promotionEntity == null)
                {
                    throw new BeanException(string.Format("无效的优惠券【{0}】。", code));
                }
                //判断优惠券是否生效
                if (promotionEntity.StartTime > DateTime.Now || promotionEntity.EndTime < DateTime.Now)
                {
                    throw new BeanException(string.Format("优惠券【{0}】已经未生效或者过期。", code));
                }
                //优惠券最低指定金额限制
                //换购商品不算购物金额之内
                if (promotionEntity.OrderAmount > ShoppingCartManager.Current.CalcTotalAmount())
                {
                    var culture = new System.Globalization.CultureInfo("zh-CN");
                    throw new BeanException(string.Format("优惠券【{0}】必须消费满足{1}才能使用。", code, (promotionEntity.OrderAmount).ToString("C", culture)));
                }

                //判断优惠券是否重复使用
                if (!promotionEntity.AllowReUsed)
                {
                    if (module.ValidPromotionCode(promotionEntity.CodeValue, MemberTicket.Current.UserID))
                    {
                        throw new BeanException(string.Format("优惠券【{0}】已经被使用过，该优惠券只能被使用一次。", code));
                    }
                }

                //判断优惠券是否是该专题下的商品
                if (promotionEntity.PromotionPageID > 0)
                {
                    // Only cart lines whose product ID is on the coupon's topic page count toward
                    // this minimum; an empty product list skips the check.
                    decimal orderTotalAmount = 0;
                    //获取专题下的商品
                    int[] promotionProductList = BizModule.CreateModule<ProductModule>().GetPromotionCodeProduct(promotionEntity.PromotionPageID);
                    if (promotionProductList.Count() > 0)
                    {
                        foreach (var item in ShoppingCartManager.Current.Products)
                        {
                            if (promotionProductList.Contains(item.GetValue<int>("Product.ProductID")))
                                orderTotalAmount += ShoppingCartManager.Current.CalcProductAmount(item.GetValue<int>("Product.ProductID"));

                        }

                        if (orderTotalAmount < promotionEntity.OrderAmount)
                            throw new BeanException(string.Format("优惠券【{0}】需购买指定商品满{1}元,才可使用。", code, promotionEntity.OrderAmount));
                    }
                }
                //优惠券优惠金额
                if (promotionEntity.PromotionType == 2)
                    promotionAmount = Convert.ToDecimal((orderAmount - orderAmount * promotionEntity.PromotionAmount / 100).ToString("F2"));
                else
                    promotionAmount = promotionEntity.PromotionAmount;
                // Before this line, a type 2 coupon holds the percentage to pay, so the discount
                // is the rest: orderAmount 200 and PromotionAmount 90 give 200 - 180 = 20.00; any
                // other type is a fixed amount off.
                promotionCode = code;
            }

            decimal superCashEnoughTotal = 0;
            if (useBalance < 0)
            {
                throw new BeanException("使用的账户余额金额错误！");
            }
            // Only a logged-in, non-anonymous member has a balance to draw on; for anyone else the
            // limit stays 0, so any positive useBalance is refused.
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated && MemberTicket.Current.UserID != MemberTicket.AnonymousUser.UserID)
            {
                var userInfor = BizModule.CreateModule<UserInforModule>().GetUserInfo(MemberTicket.Current.UserID);
                superCashEnoughTotal = userInfor.Balance;
            }
            if (useBalance > superCashEnoughTotal)
            {
                throw new BeanException("账户余额不足！");
            }

            // Returns 0 unless the payment type is the bank campaign type and the configured
            // discount is not 1.
            decimal ccbPromotionPrice = GetCCBPromotionPrice(paymentType);

            //总计金额
            decimal totalAmount = orderAmount + deliverFee - promotionAmount - useBalance - ccbPromotionPrice;

            //订单
            Dalravik.DB.Entity.Order order = new Dalravik.DB.Entity.Order();
            // The payment type alone sets the payment status: above 10 the order waits for
            // payment, and 10 or below gets the Deliveried payment status.
            order.OrderStatus = (byte)OrderStatuses.WaitingProcess;
            order.OrderType = (byte)OrderType.NormalOrder;
            order.PaymentType = paymentType;
            order.OrderTime = DateTime.Now;
            if (paymentType > 10)
                order.PaymentStatus = (byte)OrderPaymentStatus.WaitingPay;
            else
                order.PaymentStatus = (byte)OrderPaymentStatus.Deliveried;
            // TotalAmount is goods less the coupon and bank discounts; it leaves out the delivery
            // fee and the balance used.
            order.TotalAmount = orderAmount - promotionAmount - ccbPromotionPrice;
            order.TotalWeight = totalWeight;
            // Example: orderAmount 100, deliverFee 10, no discounts, useBalance 150 give
            // totalAmount -40, so PayAmount is 0 and UsedBalance is max(0, 150 - 40) = 110, which
            // is exactly what the order costs.
            order.PayAmount = totalAmount <= 0 ? 0.00M : totalAmount;
            // Balance beyond what the order costs is not used.
            order.UsedBalance = totalAmount < 0 ? Math.Max(0, useBalance + totalAmount) : useBalance;
            order.UserAddress = userAddress;
            order.DeliverID = deliverID;
            order.DeliverStatus = (byte)OrderDeliverStatus.NotDelivery;
            order.DeliverAmount = deliverFee;
            order.OrderUser = MemberTicket.Current.UserID;

            order.RequestTime = requestTime;
            order.RequestContent = requestContent;
            order.OrderSocre = orderSocre;
            order.WareHouse = UserArea.Current.WareHouse;
            // An order with nothing left to pay is refused for any payment type above 2, and the
            // message carries the alipay payment type number.
            if (order.PayAmount == 0 && order.PaymentType > 2)
                throw new BeanException(string.Format("PaymentType:{0}", (int)PayMentTypes.alipay));

            //订单明细
            var orderDetails = cart.ToOrderDetail();
            // An empty detail list means the cart was already ordered or emptied, so nothing is
            // saved.
            if (orderDetails.Count <= 0)
            {
                throw new BeanException(string.Format("您的购物车中商品已成功购买或被清空,请重新选择商品。"));
            }
            else
            {
                //订单促销金额明细
                var orderPromotions = cart.ToOrderPromotion();
                //发票
                Invoice invoice = null;
                if (useInvoice)
                {
                    invoice = new Invoice();
                    invoice.InvoiceTitle = invoiceTitle;
                    invoice.InvoiceType = invoiceType;
                    // The invoice covers goods plus delivery less the coupon; it does not subtract
                    // the bank discount or the balance used.
                    invoice.InvoiceTotal = orderAmount + deliverFee - promotionAmount;
                }
                //事务
                int orderID;
                try
                {
                    // The module saves the order, its details, the cart promotions and the
                    // optional invoice together, and returns the new order ID.
                    orderID = module.CreateOrder(order, orderDetails, orderPromotions, invoice, code);
                    if (orderID > 0)
                    {
                        // This records the cart's own promotion code against the order, separate
                        // from the coupon passed in as code.
                        BizModule.CreateModule<GroupPurchaseModule>().UpdateCodeUse(cart.PromotionCode, orderID);

                        //在秒杀订单表插入一条新纪录
                        if (cart.SecKillProduct.Count > 0)
                        {
                            // Flash-sale records must be written before ClearCart, since they are
                            // read from the cart.
                            foreach (var item in cart.SecKillProduct)
                            {
                                OrderSecKill.InsertNewRecord(item.Value, orderID, MemberTicket.Current.UserID);
                            }
                        }

                        // The cart is cleared only after the order exists, so a failed save leaves
                        // it intact for another try.
                        cart.ClearCart();

                        //插入分佣订单
                        BizModule.CreateModule<CPSPartnerModule>().InsertCPSOrders(orderID, "");

                        //更新团购订单
                        BizModule.CreateModule<GroupBuyModule>().InsertGroupBuyOrder(orderID);


                        //超仟价金额优惠
                        if (ccbPromotionPrice > 0)
                        {
                            // The cart promotions were already saved with the order, so the list
                            // is reused to hold just the single bank discount row.
                            orderPromotions.Clear();
                            OrderPromotion ccbPromotion = new OrderPromotion();
                            ccbPromotion.PromotionID = 0;
                            ccbPromotion.PromotionAmount = ccbPromotionPrice;
                            ccbPromotion.PromotionQuantity = 1;
                            ccbPromotion.PromotionType = (byte)PromotionTypes.CCBPromotionPrice;
                            orderPromotions.Add(ccbPromotion);
                            module.CreateOrderPromotion(orderID, orderPromotions);
                        }
                    }

                }
                catch
                {
                    throw;
                }
                // The mail uses whatever ID the module returned.
                SendOrderMail(orderID);//发送下单邮件
                return orderID;
            }
        }

        /// <summary>
        /// 创建一个团购的订单
        /// </summary>
        [WebMethod]
        public int CreateGroupOrder(int groupPurchaseID, string voucherCode, int userAddress, byte paymentType, string requestTime, string requestContent)
        {
            // The builder validates the voucher against the group purchase and then produces both
            // the order and its details, so CreateGroupOrder adds no amounts of its own.
            GpasOrderBuilder gpasOrderBuilder = new GpasOrderBuilder(groupPurchaseID);
            gpasOrderBuilder.ValidCode(voucherCode);
            //订单
            Dalravik.DB.Entity.Order order = gpasOrderBuilder.ToOrder(userAddress, paymentType, requestTime, requestContent);
            //订单明细
            var orderDetails = gpasOrderBuilder.ToOrderDetail();

            //事务
            OrderModule module = BizModule.CreateModule<OrderModule>();
            int orderID;
            try
            {
                // The group purchase ID and voucher go to the module with the order so it can
                // record the voucher use in the same call.
                orderID = module.CreateGpasOrder(groupPurchaseID, order, orderDetails, voucherCode);
            }
            catch
            {
                throw;
            }
            SendOrderMail(orderID);//发送下单邮件
            return orderID;
        }

        /// <summary>
        /// Builds a recharge order for one product bought once at its sale price, with no cart,
        /// coupon, invoice, balance or delivery fee, and links it to the phone number to be
        /// recharged.
        /// </summary>
        [WebMethod]
        public int CreateRechargeOrder(int productID, string collPhone, byte paymentType, string requestContent)
        {
            ProductModule module = BizModule.CreateModule<ProductModule>();
            ProductListItem product = module.GetProduct(productID);


            //订单
            Dalravik.DB.Entity.Order order = new Dalravik.DB.Entity.Order();
            order.OrderStatus = (byte)OrderStatuses.WaitingProcess;
            order.OrderType = (byte)OrderType.RechargeOrder;
            order.PaymentType = paymentType;
            order.OrderTime = DateTime.Now;
            if (paymentType > 10)
                order.PaymentStatus = (byte)OrderPaymentStatus.WaitingPay;
            else
                order.PaymentStatus = (byte)OrderPaymentStatus.Deliveried;
            order.TotalAmount = product.SalePrice;
            order.TotalWeight = product.UnitWeight;
            order.PayAmount = product.SalePrice;
            order.UsedBalance = 0;
            // Address and delivery are fixed values, not taken from the caller.
            order.UserAddress = 39;
            order.DeliverID = 1;
            order.DeliverStatus = (byte)OrderDeliverStatus.NotDelivery;
            order.DeliverAmount = 0.0M;
            order.OrderUser = MemberTicket.Current.UserID;

            order.RequestTime = "";
            order.RequestContent = requestContent;
            order.OrderSocre = 0;
            order.WareHouse = UserArea.Current.WareHouse;

            //订单明细
            List<OrderDetail> orderDetails = new List<OrderDetail>();
            OrderDetail detailEntity = new OrderDetail();
            detailEntity.Amount = product.SalePrice;
            detailEntity.IsGift = product.IsGift;
            detailEntity.ProductID = product.ProductID;
            detailEntity.Quantity = 1;
            detailEntity.UnitPrice = product.SalePrice;
            orderDetails.Add(detailEntity);
            //事务
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            int orderID;
            try
            {
                // The recharge phone is stored only when an order ID above 0 comes back.
                orderID = orderModule.CreateOrder(order, orderDetails, null, null, null);
                if (orderID > 0)
                    orderModule.InsertRechargeOrder(orderID, collPhone);
            }
            catch
            {
                throw;
            }
            SendOrderMail(orderID, collPhone);//发送下单邮件
            return orderID;
        }
        /// <summary>
        /// 验证优惠卷
        /// </summary>
        [WebMethod]
        public decimal ValidPromotionCode(string code)
        {
            //未登录用户不能消费使用优惠券
            if (MemberTicket.Current.UserID == MemberTicket.AnonymousUser.UserID)
            {
                throw new BeanException("未登录用户不能使用优惠券消费，请登录后玛特。");
            }

            // Checks run in order: login, existence, validity window, cart minimum, single use,
            // use limit, topic products, gifts and exchanges; the first failure throws. The return
            // is the discount: a type 2 coupon gives a fraction (PromotionAmount 90 returns 0.9),
            // any other type the fixed amount.
            OrderModule module = BizModule.CreateModule<OrderModule>();
            PromotionCode promotionEntity = module.GetPromotionCode(code);
            if (promotionEntity == null)
            {
                throw new BeanException(string.Format("无效的优惠券【{0}】。", code));
            }
            //判断优惠券是否生效
            if (promotionEntity.StartTime > DateTime.Now || promotionEntity.EndTime < DateTime.Now)
            {
                throw new BeanException(string.Format("优惠券【{0}】已经未生效或者过期。", code));
            }
            //优惠券最低指定金额限制
            //换购商品不算购物金额之内
            if (promotionEntity.OrderAmount > ShoppingCartManager.Current.CalcTotalAmount())
            {
                var culture = new System.Globalization.CultureInfo("zh-CN");
                throw new BeanException(string.Format("优惠券【{0}】必须消费满足{1}才能使用。", code, (promotionEntity.OrderAmount).ToString("C", culture)));
            }

            //判断优惠券是否重复使用
            if (!promotionEntity.AllowReUsed)
            {
                if (module.ValidPromotionCode(promotionEntity.CodeValue, MemberTicket.Current.UserID))
                {
                    throw new BeanException(string.Format("优惠券【{0}】已经被使用过，该优惠券只能被使用一次。", code));
                }
            }
            //判断优惠券是否到达使用上限
            if (promotionEntity.UsedLimit > 0)
            {
                // Example: with UsedLimit 5, a code already used 5 times is refused; a UsedLimit
                // of 0 means no limit is checked.
                int useNumber = module.ValidPromotionNumber(code);
                if (promotionEntity.UsedLimit <= useNumber)
                {
                    throw new BeanException(string.Format("优惠券【{0}】已经被使用完。", code));
                }
            }

            //判断优惠券是否是该专题下的商品
            if (promotionEntity.PromotionPageID > 0)
            {
                // This minimum counts only cart lines on the topic page, even though the
                // whole-cart minimum was already met above.
                decimal orderTotalAmount = 0;
                //获取专题下的商品
                int[] promotionProductList = BizModule.CreateModule<ProductModule>().GetPromotionCodeProduct(promotionEntity.PromotionPageID);
                if (promotionProductList.Count() > 0)
                {
                    foreach (var item in ShoppingCartManager.Current.Products)
                    {
                        if (promotionProductList.Contains(item.GetValue<int>("Product.ProductID")))
                            orderTotalAmount += ShoppingCartManager.Current.CalcProductAmount(item.GetValue<int>("Product.ProductID"));
                    }

                    if (orderTotalAmount < promotionEntity.OrderAmount)
                        throw new BeanException(string.Format("优惠券【{0}】需购买指定商品满{1}元,才可使用。", code, promotionEntity.OrderAmount));
                }
            }

            // Gift and exchange checks apply to whatever the cart holds at call time.
            var cart = ShoppingCartManager.Current;
            //验证优惠卷是否支持免费赠品的
            if (cart.CartGifts.Count > 0)
            {
                foreach (var gift in cart.CartGifts)
                {
                    // Each gift's key looks up its gift row; the first row's CanUsePromotionCode
                    // must parse as a boolean, and a false value names the product held in the
                    // gift's value.
                    var res = Dalravik.DB.Service.ProductService.GetProductGift(gift.Key);
                    if (!bool.Parse(res.Rows[0]["CanUsePromotionCode"].ToString()))
                    {
                        var productService = new Dalravik.DB.Service.ProductService();
                        var p = productService.GetProduct(gift.Value);
                        throw new BeanException(string.Format("【{0}】商品暂不支持使用优惠券", p.ProductName));
                    }
                }
            }
            // A coupon marked "N" here cannot be combined with any exchange item in the cart.
            if (promotionEntity.CrossPromotionInd == "N" && cart.CartPromotionGifts.Count > 0)
            {
                throw new BeanException(string.Format("商品换购不支持使用优惠券"));
            }

            //优惠券优惠金额
            if (promotionEntity.PromotionType == 2)
                return promotionEntity.PromotionAmount / 100;
            else
                return promotionEntity.PromotionAmount;
        }

        /// <summary>
        /// 验证团购优惠卷
        /// </summary>
        [WebMethod]
        public decimal ValidGpasVoucherCode(int groupPurchaseID, string code)
        {
            // Voucher validation throws on failure; on success the group purchase's fixed discount
            // is returned.
            GpasOrderBuilder gpasOrderBuilder = new GpasOrderBuilder(groupPurchaseID);
            gpasOrderBuilder.ValidCode(code);
            return gpasOrderBuilder.CurrentGpasInfo.DiscountAmount;
        }

        /// <summary>
        /// 验证团购送货地区
        /// </summary>
        [WebMethod]
        public decimal ValidGpasAddressArea(int groupPurchaseID, int addressId)
        {
            // The address must pass the group purchase's area check before its delivery fee is
            // worked out.
            GpasOrderBuilder gpasOrderBuilder = new GpasOrderBuilder(groupPurchaseID);
            gpasOrderBuilder.ValidAddress(addressId);
            return gpasOrderBuilder.CalcDeliverFee(addressId);
        }

        /// <summary>
        /// 创建收货地址
        /// </summary>
        [WebMethod]
        public string CreateAddress(string title, string realName, int areaID, string address, string telephone, string cellphone, string zipCode, string email)
        {
            // The new address is rendered straight into the address view template and returned as
            // HTML for the page to insert.
            UserAddress addressEntity = OrderAddressManager.Current.CreateAddress(title, realName, areaID, address, telephone, cellphone, zipCode, email);

            TemplateAscx addressView = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/Order/AddressView.ascx");
            addressView.ControlParamter.Add("CurrentAddress", addressEntity);
            return addressView.RenderToHtml();
        }

        /// <summary>
        /// 更新地址
        /// </summary>
        [WebMethod]
        public string UpdateAddress(int addressID, string title, string realName, int areaID, string address, string telephone, string cellphone, string zipCode, string email)
        {
            UserAddress addressEntity = OrderAddressManager.Current.UpdateAddress(addressID, title, realName, areaID, address, telephone, cellphone, zipCode, email);

            TemplateAscx addressView = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/Order/AddressView.ascx");
            addressView.ControlParamter.Add("CurrentAddress", addressEntity);
            return addressView.RenderToHtml();
        }

        /// <summary>
        /// 获取收货地址的显示的HTML
        /// </summary>
        [WebMethod]
        public string GetAddressViewHtml(int addressID)
        {
            // If no address matches the ID, the last address in the list is shown; with no
            // addresses at all, an empty string is returned.
            TemplateAscx addressView = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/Order/AddressView.ascx");

            var addressList = OrderAddressManager.Current.GetAddressList();
            if (addressList == null || addressList.Count == 0)
            {
                return string.Empty;
            }
            var addressEntity = addressList.FirstOrDefault(ad => ad.UserAddressID == addressID);
            if (addressEntity == null)
            {
                addressEntity = addressList.LastOrDefault();
            }
            addressView.ControlParamter.Add("CurrentAddress", addressEntity);
            return addressView.RenderToHtml();
        }

        /// <summary>
        /// 获取收货地址编辑框
        /// </summary>
        [WebMethod]
        public string GetAddressEditHtml(int addressID)
        {
            // The editor gets the full list and the selected address, picked the same way as in
            // GetAddressViewHtml.
            TemplateAscx addressEditor = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/Order/AddressEditor.ascx");

            var addressList = OrderAddressManager.Current.GetAddressList();
            if (addressList == null || addressList.Count == 0)
            {
                return string.Empty;
            }
            var addressEntity = addressList.FirstOrDefault(ad => ad.UserAddressID == addressID);
            if (addressEntity == null)
            {
                addressEntity = addressList.LastOrDefault();
            }
            addressEditor.ControlParamter.Add("AddressList", addressList);
            addressEditor.ControlParamter.Add("CurrentAddress", addressEntity);
            return addressEditor.RenderToHtml();
        }

        [WebMethod]
        public string GetDeliverAndFeeHtml(int addressID)
        {
            // The cart is loaded here and asked for delivery options and fees for the given
            // address only.
            var cart = ShoppingCartManager.Load();
            var data = cart.GetOrderDeliverFee(addressID);

            TemplateAscx ctrlDelFee = TemplateBuilder.LoadControl<TemplateAscx>("~/ControlTemplate/Order/DeliverAndFee.ascx");
            ctrlDelFee.ControlParamter.Add("DeliverFeeData", data);
            return ctrlDelFee.RenderToHtml();
        }

        /// <summary>
        /// 用户取消未支付的订单
        /// </summary>
        [WebMethod]
        public int CancelOrder(int orderID)
        {
            // The module decides whether the order can still be cancelled and returns its result
            // code.
            OrderModule module = BizModule.CreateModule<OrderModule>();
            return module.CancelOrder(orderID);
        }

        //获取超仟家活动优惠金额
        public decimal GetCCBPromotionPrice(int paymentType)
        {
            //折扣率
            decimal ccpPromotionDiscount = decimal.Parse(ConfigurationManager.AppSettings["Discount"]);

            // The "Discount" app setting is parsed on every call, before the payment type is
            // checked.
            decimal ccpAmount = 0;
            //如果不是超仟家或者折扣为1则不算折扣
            if (paymentType != (int)PayMentTypes.ChinaCCB || ccpPromotionDiscount == 1)
                return ccpAmount;

            //获取超仟家活动商品
            var ccbProducts = BizModule.CreateModule<ProductModule>().GetCCBSalePrice();

            //获取购物车中的商品
            var cart = ShoppingCartManager.Current;

            int productId;
            int productQty;
            foreach (var product in cart.Products)
            {
                // Per line: flash-sale products add nothing; products in the campaign table add
                // (current price - campaign price) x quantity, where the current price is the sale
                // promotion price if there is one; other products add price x quantity x (1 -
                // discount) only when they have no sale promotion. Example: price 50, quantity 2,
                // discount 0.9 add 10.
                productId = product.GetValue<int>("Product.ProductID");
                productQty = cart.GetProductNumber(productId);
                if (cart.SecKillProduct.ContainsKey(productId))
                    ccpAmount += 0;
                else if (ccbProducts.ContainsKey(productId))
                {
                    //超仟家活动价格
                    if (!product.ContainsKey("SalePromotion.SalePromotionPrice"))
                        ccpAmount += (product.GetValue<decimal>("Price") - ccbProducts[productId]) * productQty;
                    else
                        ccpAmount += (product.GetValue<decimal>("SalePromotion.SalePromotionPrice") - ccbProducts[productId]) * productQty;
                }
                else
                {
                    //无促销价格的商品按折扣率计算优惠
                    if (!product.ContainsKey("SalePromotion.SalePromotionPrice"))
                        ccpAmount += product.GetValue<decimal>("Price") * productQty * (1 - ccpPromotionDiscount);
                }
            }
            // Math.Round with two digits uses banker's rounding by default, so 1.005 becomes 1.00.
            return Math.Round(ccpAmount, 2);
        }
        /// <summary>
        /// 根据手机号码归属地
        /// </summary>
        /// <param name="telephone">手机号码</param>
        /// <returns></returns>
        [WebMethod]
        public string GetTelePhoneLocation(string telephone)
        {
            // A null or empty number returns null rather than a label.
            if (string.IsNullOrEmpty(telephone))
                return null;
            //验证手机号码类型
            Regex reg = new Regex(PATTERN_CMCMOBILENUM);

            //检查网内
            if (reg.IsMatch(telephone))
                return "移动";

            // The patterns are tried in a fixed order, and the first match decides the label.
            reg = new Regex(PATTERN_CUTMOBILENUM);

            if (reg.IsMatch(telephone))
                return "联通";

            reg = new Regex(PATTERN_CTCMOBILENUM);

            return "电信";
        }

    }
}
