/*
 * Turns one group purchase into an order and its order lines. The constructor loads the group
 * purchase and throws if none is usable. It then builds a map of product ID to quantity and the
 * list of products on sale, and every later method reads these. ValidCode and ValidAddress throw
 * BeanException instead of returning false. ToOrderDetail makes one line per loaded product.
 * ToOrder checks the address, then works out the delivery method and fee and copies the amounts
 * from the group purchase. The total and weight helpers both price from the same product records
 * and quantities.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;

using ElroVia.Users;

namespace ElroVia.Product
{
    /// <summary>
    /// 团购订单构造器
    /// </summary>
    public class GpasOrderBuilder
    {
        /// <summary>
        /// Delivery method used whenever the group purchase's own DeliverID is 0. ToOrder and
        /// CalcDeliverFee both fall back to it.
        /// </summary>
        private const byte DEFAULT_DELIVER_ID = 13; //默认配送方式

        /// <summary>
        /// 当前团购信息
        /// </summary>
        private readonly GroupPurchase currentGpasInfo;
        public GroupPurchase CurrentGpasInfo
        {
            get { return currentGpasInfo; }
        }

        /// <summary>
        /// 当前团购涉及的商品
        /// </summary>
        private readonly IList<DataViewRecord> currentProducts;
        public IList<DataViewRecord> CurrentProducts
        {
            get { return currentProducts; }
        }

        /// <summary>
        /// 当前团购编号
        /// </summary>
        private readonly int currentGpasId;
        public int CurrentGpasId
        {
            get { return currentGpasId; }
        }

        /// <summary>
        /// 缓存一份数量数据对象
        /// </summary>
        private readonly Dictionary<int, int> productQuantity;
        
        /// <summary>
        /// 缓存一个团购模块用以获取数据
        /// </summary>
        private GroupPurchaseModule gpasModule = BizModule.CreateModule<GroupPurchaseModule>();

        /// <summary>
        /// 缓存一个商品操作对象
        /// </summary>
        private ProductModule pModule = BizModule.CreateModule<ProductModule>();

        /// <summary>
        /// 默认构造
        /// </summary>
        /// <param name="gpasId"></param>
        public GpasOrderBuilder(int gpasId)
        {
            GroupPurchase gpasInfo = gpasModule.GetUsableGpasInfo(gpasId);

            if (null == gpasInfo)
            {
                throw new BeanException("无效的团购请求！");
            }

            this.currentGpasInfo = gpasInfo;
            this.currentGpasId = gpasId;
            // The quantity map is the source of truth for the ordered quantities. currentProducts
            // can hold fewer entries than this map, because products that GetSaleProduct does not
            // return are skipped.
            this.productQuantity = gpasModule.GetProductQuantity(gpasId);
            this.currentProducts = new List<DataViewRecord>();

            DataViewRecord thisProduct;
            foreach (KeyValuePair<int, int> pair in productQuantity)
            {
                thisProduct = pModule.GetSaleProduct(pair.Key, true);
                if (null != thisProduct)
                {
                    currentProducts.Add(thisProduct); 
                }
            }
        }

        /// <summary>
        /// Blocks construction without an ID, so every instance has loaded its group purchase data.
        /// </summary>
        private GpasOrderBuilder()
        {
        }

        /// <summary>
        /// 校验团购信息
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidCode(string code)
        {
            // A false result from the module is turned into an exception that names the rejected
            // code. The method therefore only ever returns true.
            if (!gpasModule.ValidGpasCode(currentGpasId, code))
            {
                throw new BeanException(string.Format("无效团购优惠码【{0}】", code));
            }
            return true;
        }

        /// <summary>
        /// 验证使用地址信息
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidAddress(int addressId)
        {
            UserAddressModule addressModule = BizModule.CreateModule<UserAddressModule>();
            AreasModule areasModule = BizModule.CreateModule<AreasModule>();

            UserAddress theAddress = addressModule.GetAddress(addressId);
            
            if (null == theAddress)
            {
                throw new BeanException("错误的地址信息！");
            }

            // loop to top level area ID
            int currentProvince = 0;
            // Climbs the ParentID chain from the address's area until it reaches a level-1 area or
            // a lookup returns null. currentProvince records the ID of each parent it reaches, so
            // it stays 0 when the starting area is already level 1.
            Areas currentArea = areasModule.GetArea(theAddress.AreaID);
            while (currentArea != null && 1 != currentArea.AreaLevel)
            {
                currentArea = areasModule.GetArea(currentArea.ParentID);
                if (null == currentArea)
                {
                    break;
                }
                currentProvince = currentArea.AreaID;
            }

            //AllowArea is not 0
            if (currentGpasInfo.AllawArea != 0)
            {
                if (currentProvince != 0 && currentArea.AreaID != currentGpasInfo.AllawArea)
                {
                    throw new BeanException("该送货地址不支持本次团购！");
                }
            }

            return true;
        }

        /// <summary>
        /// 从构造信息组装成订单明细
        /// </summary>
        /// <returns></returns>
        public virtual IList<OrderDetail> ToOrderDetail()
        {
            List<OrderDetail> detailList = new List<OrderDetail>();
            foreach (DataViewRecord productInfo in CurrentProducts)
            {
                //the unique keys
                int productID = productInfo.GetValue<int>("Product.ProductID");
                string productName = productInfo.ToSafeString("Product.ProductName");

                //product quantity
                short quantity = (short)(this.productQuantity[productID]);

                //Since the gpas unit price has been check when produce order request,
                //so now get the price from gpas opinion only.
                decimal theUnitPrice = productInfo.GetValue<decimal>("Price");

                OrderDetail theDetail = new OrderDetail();
                theDetail.ProductID = productID; //关联的商品编号
                theDetail.UnitPrice = theUnitPrice; //购买单价
                theDetail.Quantity = quantity; //购买数量
                theDetail.IsGift = false; //默认非礼品
                // For example, 2 units at 19.90 give an Amount of 39.80.
                theDetail.Amount = theUnitPrice * quantity; //应付金额 = 单价 * 数量 (此时没有扣除赠权限送的商品)

                detailList.Add(theDetail);
            }
            return detailList;
        }

        /// <summary>
        /// 转换为订单
        /// </summary>
        /// <returns></returns>
        public virtual Dalravik.DB.Entity.Order ToOrder(int userAddress, byte paymentType, string requestTime, string requestContent)
        {
            // Any address failure throws here, before any order data is built.
            ValidAddress(userAddress);
            byte deliverID = currentGpasInfo.DeliverID == 0 ? DEFAULT_DELIVER_ID : currentGpasInfo.DeliverID;
            
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            decimal totalAmount = CalcTotalAmount();
            decimal totalWeight = CalcTotalWeight();
            decimal deliverFee = currentGpasInfo.DeliverAmount; //transport follow up.. group purchase lowest transport fee
            // When the group purchase names its own delivery method, its fixed DeliverAmount is
            // used. Only DeliverID 0 triggers a fee lookup with the default method, the computed
            // total and the weight.
            if (currentGpasInfo.DeliverID == 0)
            {
                deliverFee = orderModule.GetDeliveryAddressFee(userAddress, deliverID, totalAmount, totalWeight);
            }
            decimal payAmount = currentGpasInfo.TotalAmount;
            decimal balance = currentGpasInfo.PayAmount;

            Dalravik.DB.Entity.Order order = new Dalravik.DB.Entity.Order();

            order.OrderUser = MemberTicket.Current.UserID;
            // The order totals come from the group purchase record rather than from
            // CalcTotalAmount, and negative values are clamped to 0.
            order.TotalAmount = 0 > payAmount ? 0.00M : payAmount;
            order.PayAmount = 0 > balance ? 0.00M : balance;
            order.OrderTime = DateTime.Now;
            order.TotalWeight = totalWeight;
            order.UserAddress = userAddress;
            order.UsedBalance = 0M; //团购暂时不使用余额
            order.OrderStatus = (byte)OrderStatus.Unconfirmed;
            order.OrderType = (byte)OrderType.GroupPurchase;
            order.OrderTime = DateTime.Now;
            order.RequestTime = requestTime;
            order.RequestContent = requestContent;
            order.PaymentType = paymentType;
            // The payment type decides the initial payment status. Any value above 10 is stored as
            // already paid, and any other value as unpaid.
            if (paymentType > 10) //付款方式大于10的都是在线支付
                order.PaymentStatus = (byte)OrderFlag.PaymentFlag.Payed;
            else
                order.PaymentStatus = (byte)OrderFlag.PaymentFlag.UnPayment;

            order.DeliverID = deliverID;
            order.DeliverStatus = (byte)OrderFlag.DeliverFlag.Ready;
            order.DeliverAmount = deliverFee;
            // The warehouse comes from the current user's area context, so this method needs a
            // live request with a member ticket.
            order.WareHouse = UserArea.Current.WareHouse;
            return order;
        }

        /// <summary>
        /// 获取商品订购数量
        /// </summary>
        /// <param name="productInfo"></param>
        /// <returns></returns>
        public virtual int GetProductQuantity(DataViewRecord productInfo)
        {
            // Returns 0 for a product that has no entry in the map, so the totals treat it as
            // contributing nothing.
            int productID = productInfo.GetValue<int>("Product.ProductID");
            if (productQuantity.ContainsKey(productID))
            {
                return productQuantity[productID];
            }
            return 0;
        }

        /// <summary>
        /// 计算总价格
        /// </summary>
        /// <returns></returns>
        public virtual decimal CalcTotalAmount()
        {
            decimal totalAmount = new decimal(0);
            foreach (DataViewRecord productInfo in currentProducts)
            {
                decimal unitPrice = productInfo.GetValue<decimal>("Price");
                int quantity = GetProductQuantity(productInfo);

                // For example, 3 units at 12.50 add 37.50 to the running total.
                decimal amount = ((decimal)quantity) * unitPrice;

                totalAmount = totalAmount + amount;
            }

            return totalAmount;
        }

        /// <summary>
        /// 计算总重量
        /// </summary>
        /// <returns></returns>
        public virtual decimal CalcTotalWeight()
        {
            decimal totalWeight = new decimal(0);
            foreach (DataViewRecord productInfo in currentProducts)
            {
                decimal unitWeight = productInfo.GetValue<decimal>("Product.UnitWeight");
                int quantity = GetProductQuantity(productInfo);

                decimal weight = ((decimal)quantity) * unitWeight;

                totalWeight = totalWeight + weight;
            }

            // The summed weight is divided by 1000 and rounded to two places. For example, 3 units
            // of 250 give 750, which is returned as 0.75.
            return Math.Round(totalWeight / 1000.00m, 2);//公斤
        }

        /// <summary>
        /// 计算目标邮费
        /// </summary>
        /// <param name="userAddress"></param>
        /// <returns></returns>
        public virtual decimal CalcDeliverFee(int userAddress)
        {
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            decimal totalAmount = CalcTotalAmount();
            decimal totalWeight = CalcTotalWeight();

            // Unlike ToOrder, this always calls the fee lookup, even when the group purchase has a
            // fixed DeliverAmount.
            decimal deliverFee = orderModule.GetDeliveryAddressFee(userAddress, currentGpasInfo.DeliverID == 0 ? DEFAULT_DELIVER_ID : currentGpasInfo.DeliverID, totalAmount, totalWeight);
            return deliverFee;
        }
    }
}
