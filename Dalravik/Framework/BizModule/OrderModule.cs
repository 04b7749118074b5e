/*
 * Creates, cancels, reads and updates orders, and works out delivery fees. The writes that touch
 * several tables open their own MySqlConnection and transaction and run every statement through
 * Command. InsertOrder must come first because the later rows need the id it returns. Commit is
 * the last step, so an exception before it leaves nothing written. Reads go through DbHelper. Fees
 * come from DeliverFeeSelect, filtered by the province that GetProvinceID finds for an address or
 * by an area name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;
using MySqlConnector;

namespace Dalravik.Framework.BizModule
{
    public class OrderModule : BizModule
    {
        /// <summary>Orders.OrderStatus of a cancelled order (table OrderStatus).</summary>
        private const byte CancelledStatus = 2;

        /// <summary>
        /// The LEFT JOINs keep orders whose status or type id has no name row; the name is then
        /// null.
        /// </summary>
        private const string UserOrderSelect = "SELECT o.OrderID, o.OrderTime, o.TotalAmount, o.DeliverAmount, s.OrderStatusName, o.PaymentStatus, o.OrderStatus, "
            + "t.OrderTypeName, o.PayAmount, o.OrderType FROM Orders o LEFT JOIN OrderStatus s ON s.OrderStatusID = o.OrderStatus "
            + "LEFT JOIN OrderType t ON t.OrderTypeID = o.OrderType ";

        /// <summary>Delivers and fees of DeliverFee f for the amount @p1 and weight @p2 (kg): free from FreeAmount, else BasePrice and AddPrice a kg over BaseWeight.</summary>
        private const string DeliverFeeSelect = "SELECT f.DeliverID, d.DeliverName, d.DeliverDesc, f.BasePrice, CAST(CASE WHEN f.FreeAmount > 0 AND @p1 >= f.FreeAmount THEN 0 "
            + "ELSE f.BasePrice + CEILING(GREATEST(@p2 - f.BaseWeight, 0)) * f.AddPrice END AS DECIMAL(10,2)) AS DeliverFee "
            + "FROM DeliverFee f INNER JOIN Deliver d ON d.DeliverID = f.DeliverID ";

        /// <summary>
        /// promotionCode is stored on the order row, as an empty string when null. A null
        /// orderPromotions adds no rows, but orderDetails must not be null because InsertOrder
        /// loops over it.
        /// </summary>
        public int CreateOrder(Order order, IList<OrderDetail> orderDetails, IList<OrderPromotion> orderPromotions, Invoice invoice, string promotionCode)
        {
            // The order, its lines, promotions and invoice, and the balance it uses taken from the member, in one transaction.
            using (MySqlConnection connection = new MySqlConnection(DbHelper.ConnectionString))
            {
                connection.Open();
                using (MySqlTransaction transaction = connection.BeginTransaction())
                {
                    // The order row goes in first because its auto-increment id keys every later
                    // row.
                    int orderID = InsertOrder(transaction, order, orderDetails, promotionCode);
                    InsertOrderPromotion(transaction, orderID, orderPromotions);
                    // Without an invoice no OrderInvoice row is written, and a null title is
                    // stored as an empty string.
                    if (invoice != null)
                    {
                        Command(transaction, "INSERT INTO OrderInvoice (OrderID, InvoiceTitle, InvoiceType, InvoiceTotal) VALUES (@p0, @p1, @p2, @p3)",
                            orderID, invoice.InvoiceTitle ?? string.Empty, invoice.InvoiceType, invoice.InvoiceTotal).ExecuteNonQuery();
                    }
                    // The Balance >= @p1 condition makes the check and the debit one statement.
                    // With a Balance of 30 and a UsedBalance of 50 no row changes, ExecuteNonQuery
                    // returns 0, and the exception rolls back the order already inserted.
                    if (order.UsedBalance > 0 && Command(transaction, "UPDATE UserInfo SET Balance = Balance - @p1 WHERE UserID = @p0 AND Balance >= @p1",
                        order.OrderUser, order.UsedBalance).ExecuteNonQuery() == 0)
                    {
                        throw new BeanException("账户余额不足！");
                    }
                    // Commit runs only after every step has succeeded; leaving the using block
                    // without it rolls the whole order back.
                    transaction.Commit();
                    return orderID;
                }
            }
        }

        public int CreateGpasOrder(int groupPurchaseID, Order order, IList<OrderDetail> orderDetails, string voucherCode)
        {
            // The group purchase's order and its lines, and the voucher used by it, in one transaction; a used voucher fails.
            using (MySqlConnection connection = new MySqlConnection(DbHelper.ConnectionString))
            {
                connection.Open();
                using (MySqlTransaction transaction = connection.BeginTransaction())
                {
                    // Group-purchase orders carry no promotion code, so an empty string is stored.
                    int orderID = InsertOrder(transaction, order, orderDetails, null);
                    // Only an unused voucher of this group purchase matches. A wrong or already
                    // used voucher changes no row, and the throw then undoes the inserted order.
                    if (Command(transaction, "UPDATE GroupPurchaseCode SET OrderID = @p2 WHERE GroupPurchaseID = @p0 AND VoucherCode = @p1 AND OrderID = 0",
                        groupPurchaseID, voucherCode, orderID).ExecuteNonQuery() == 0)
                    {
                        throw new BeanException(string.Format("无效团购优惠码【{0}】", voucherCode));
                    }
                    transaction.Commit();
                    return orderID;
                }
            }
        }

        /// <summary>
        /// Adds promotions to an existing order in a transaction of their own, so a failure partway
        /// through writes none of them.
        /// </summary>
        public void CreateOrderPromotion(int orderID, IList<OrderPromotion> orderPromotions)
        {
            using (MySqlConnection connection = new MySqlConnection(DbHelper.ConnectionString))
            {
                connection.Open();
                using (MySqlTransaction transaction = connection.BeginTransaction())
                {
                    InsertOrderPromotion(transaction, orderID, orderPromotions);
                    transaction.Commit();
                }
            }
        }

        public void InsertRechargeOrder(int orderID, string collPhone)
        {
            // The phone number the recharge order tops up; it waits to be recharged (VirtualOrderModule).
            DbHelper.Execute("INSERT INTO RechargeOrder (OrderID, RechargeNumber, RechargeStatus) VALUES (@p0, @p1, 1)", orderID, collPhone);
        }

        public int CancelOrder(int orderID)
        {
            // Cancels an order of the signed-in member that waits to be processed and is not paid, and gives the balance it used back;
            // 1 when cancelled, else 0.
            int userID = MemberTicket.Current.UserID;
            // Anonymous visitors own no orders, so they get 0 without a database call.
            if (userID == MemberTicket.AnonymousUser.UserID)
            {
                return 0;
            }
            using (MySqlConnection connection = new MySqlConnection(DbHelper.ConnectionString))
            {
                connection.Open();
                using (MySqlTransaction transaction = connection.BeginTransaction())
                {
                    // All the conditions are in the WHERE clause. An order of another member, one
                    // no longer WaitingProcess, or one already paid changes no row, and rows stays
                    // 0.
                    int rows = Command(transaction, "UPDATE Orders SET OrderStatus = @p2 WHERE OrderID = @p0 AND OrderUser = @p1 AND OrderStatus = @p3 AND PaymentStatus <> @p4",
                        orderID, userID, CancelledStatus, (byte)OrderStatuses.WaitingProcess, (byte)OrderFlag.PaymentFlag.Payed).ExecuteNonQuery();
                    if (rows > 0)
                    {
                        // The refund runs only after a row was cancelled, within the same
                        // transaction, and adds back the UsedBalance recorded on the order; a
                        // value of 0 adds nothing.
                        Command(transaction, "UPDATE UserInfo u INNER JOIN Orders o ON o.OrderUser = u.UserID SET u.Balance = u.Balance + o.UsedBalance WHERE o.OrderID = @p0",
                            orderID).ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return rows;
                }
            }
        }

        public Order GetOrder(int orderID)
        {
            return DbHelper.First<Order>("SELECT OrderID, OrderUser, OrderStatus, OrderType, OrderTime, PaymentType, PaymentStatus, TotalAmount, TotalWeight, PayAmount, "
                + "UsedBalance, UserAddress, DeliverID, DeliverStatus, DeliverAmount, RequestTime, RequestContent, OrderSocre, WareHouse FROM Orders WHERE OrderID = @p0", orderID);
        }

        public DataSet GetOrderDetail(int orderID)
        {
            // Tables[0] the order with its names, address and invoice, Tables[1] its lines; no tables when there is no such order.
            DataSet ds = DbHelper.GetDataSet("SELECT o.OrderID, o.OrderUser, o.OrderTime, o.OrderStatus, s.OrderStatusName, o.OrderType, t.OrderTypeName, o.PaymentType, "
                + "pt.OrderPaymentTypeName, o.PaymentStatus, o.TotalAmount, o.TotalWeight, o.PayAmount, o.UsedBalance, o.DeliverID, d.DeliverName, o.DeliverAmount, "
                + "o.RequestTime, o.RequestContent, o.OrderSocre, o.PromotionCode, a.RealName, a.Address, a.ZipCode, a.Telephone, a.Cellphone, a.Email, "
                + "CONCAT_WS(' ', ap.AreaName, ac.AreaName, ad.AreaName) AS AreaName, i.InvoiceTitle, it.InvoiceTypeName FROM Orders o "
                + "LEFT JOIN OrderStatus s ON s.OrderStatusID = o.OrderStatus LEFT JOIN OrderType t ON t.OrderTypeID = o.OrderType "
                + "LEFT JOIN OrderPaymentType pt ON pt.OrderPaymentTypeID = o.PaymentType LEFT JOIN Deliver d ON d.DeliverID = o.DeliverID "
                + "LEFT JOIN UserAddress a ON a.UserAddressID = o.UserAddress LEFT JOIN Areas ad ON ad.AreaID = a.AreaID LEFT JOIN Areas ac ON ac.AreaID = ad.ParentID "
                + "LEFT JOIN Areas ap ON ap.AreaID = ac.ParentID LEFT JOIN OrderInvoice i ON i.OrderID = o.OrderID LEFT JOIN InvoiceType it ON it.InvoiceTypeID = i.InvoiceType "
                + "WHERE o.OrderID = @p0; "
                + "SELECT od.OrderID, od.ProductID, p.ProductName, p.SaleType, od.UnitPrice, od.Quantity, od.IsGift, od.Amount FROM OrderDetail od "
                + "INNER JOIN Product p ON p.ProductID = od.ProductID WHERE od.OrderID = @p0 ORDER BY od.ID", orderID);
            // Callers must check Tables.Count before reading Tables[0], because a missing order
            // yields a DataSet with no tables rather than two empty ones.
            return ds.Tables[0].Rows.Count == 0 ? new DataSet() : ds;
        }

        /// <summary>
        /// Only PromotionType 0 and 1 are joined to SalePromotion; other types keep their stored id
        /// and amount.
        /// </summary>
        public IList<OrderPromotion> GetOrderPromotion(int orderID)
        {
            // A sale promotion comes back by its product: PromotionID = the product, PromotionAmount = its promotion price.
            return DbHelper.List<OrderPromotion>("SELECT CASE WHEN sp.SalePromotionID IS NULL THEN op.PromotionID ELSE sp.ProductID END AS PromotionID, "
                + "CASE WHEN sp.SalePromotionID IS NULL THEN op.PromotionAmount ELSE sp.SalePromotionPrice END AS PromotionAmount, op.PromotionQuantity, op.PromotionType "
                + "FROM OrderPromotion op LEFT JOIN SalePromotion sp ON sp.SalePromotionID = op.PromotionID AND op.PromotionType IN (0, 1) "
                + "WHERE op.OrderID = @p0 ORDER BY op.ID", orderID);
        }

        public DataTable GetUserOrder(int userID)
        {
            return DbHelper.GetTable(UserOrderSelect + "WHERE o.OrderUser = @p0 ORDER BY o.OrderTime DESC, o.OrderID DESC", userID);
        }

        public DataTable GetUserOrder(int userID, int top)
        {
            // This shorter list reads Orders alone, without status or type names, and stops after
            // top rows.
            return DbHelper.GetTable("SELECT OrderID, OrderTime, OrderStatus, OrderType, PaymentStatus, TotalAmount, DeliverAmount, PayAmount FROM Orders "
                + "WHERE OrderUser = @p0 ORDER BY OrderTime DESC, OrderID DESC LIMIT @p1", userID, top);
        }

        public DataTable GetUserOrder(int userID, string productName)
        {
            // An order appears once however many of its lines match, because the product test is
            // an EXISTS. A null productName becomes an empty pattern, and '%%' matches every name.
            return DbHelper.GetTable(UserOrderSelect + "WHERE o.OrderUser = @p0 AND EXISTS (SELECT 1 FROM OrderDetail od INNER JOIN Product p ON p.ProductID = od.ProductID "
                + "WHERE od.OrderID = o.OrderID AND p.ProductName LIKE CONCAT('%', @p1, '%')) ORDER BY o.OrderTime DESC, o.OrderID DESC", userID, productName ?? string.Empty);
        }

        public bool CheckOrderPromotion(int orderID)
        {
            // Orders with a panic-buy product (a sale promotion of an activity of type 2) are to be paid within half an hour.
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM OrderPromotion op INNER JOIN SalePromotion sp ON sp.SalePromotionID = op.PromotionID "
                + "INNER JOIN SaleGroup g ON g.SaleGroupID = sp.PanicbuyGroup INNER JOIN SaleActivity a ON a.ActivityID = g.ActivityID "
                + "WHERE op.OrderID = @p0 AND op.PromotionType IN (0, 1) AND a.ActivityType = 2", orderID)) > 0;
        }

        public void UpdatePaymentStatus(int orderID, DateTime paidTime)
        {
            // Marks the order paid at paidTime; a repeated notice of the gateway keeps the first time.
            DbHelper.Execute("UPDATE Orders SET PaymentStatus = @p1, PaymentTime = @p2 WHERE OrderID = @p0 AND PaymentStatus <> @p1",
                orderID, (byte)OrderFlag.PaymentFlag.Payed, paidTime);
        }

        /// <summary>
        /// 把会员自 startTime 起订购该商品的订单行标为 commentState (EnumUtils.CommentState), 返回改动的行数
        /// </summary>
        public int UpdateCommentStatus(int commentState, int productID, int userID, DateTime startTime)
        {
            // The d.CommentState <> @p0 test leaves out lines already in that state, so repeating
            // the call returns 0.
            return DbHelper.Execute(
                "UPDATE OrderDetail d INNER JOIN Orders o ON o.OrderID = d.OrderID SET d.CommentState = @p0 "
                + "WHERE d.ProductID = @p1 AND o.OrderUser = @p2 AND o.OrderTime >= @p3 AND d.CommentState <> @p0",
                commentState, productID, userID, startTime);
        }

        public IList<OrderPaymentType> GetPaymentType()
        {
            return DbHelper.List<OrderPaymentType>("SELECT OrderPaymentTypeID, OrderPaymentTypeName, OrderPaymentGroup, Bankcode FROM OrderPaymentType ORDER BY OrderPaymentTypeID");
        }

        public OrderPaymentType GetPaymentTypeInfo(byte paymentType)
        {
            return DbHelper.First<OrderPaymentType>("SELECT OrderPaymentTypeID, OrderPaymentTypeName, OrderPaymentGroup, Bankcode FROM OrderPaymentType "
                + "WHERE OrderPaymentTypeID = @p0", paymentType);
        }

        public DataTable GetInvoiceType()
        {
            return DbHelper.GetTable("SELECT InvoiceTypeID, InvoiceTypeName FROM InvoiceType ORDER BY InvoiceTypeID");
        }

        public IList<PromotionAction> GetPromotionAction()
        {
            // Only actions whose date range includes the current time are returned, in no set
            // order.
            return DbHelper.List<PromotionAction>(
                "SELECT PromotionActionID, CategoryID, ActionMark, ProductInd, AllowAmount, SaleAmount FROM PromotionAction WHERE StartDate <= NOW() AND EndDate >= NOW()");
        }

        public PromotionCode GetPromotionCode(string code)
        {
            return DbHelper.First<PromotionCode>("SELECT CodeValue, PromotionTitle, StartTime, EndTime, UsedLimit, PromotionCodeStatus, PromotionAmount, OrderAmount, AllowReUsed, "
                + "PromotionCodeGroup, PromotionType, PromotionPageID, CrossPromotionInd FROM PromotionCode WHERE CodeValue = @p0", code);
        }

        public bool ValidPromotionCode(string codeValue, int userID)
        {
            // True when the member has already placed an order with the coupon.
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM Orders WHERE PromotionCode = @p0 AND OrderUser = @p1", codeValue, userID)) > 0;
        }

        public int ValidPromotionNumber(string code)
        {
            // Counts the orders of all members that carry the code, cancelled orders included.
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM Orders WHERE PromotionCode = @p0", code));
        }

        /// <summary>
        /// A FreeAmount of 120 is not needed for this example: with FreeAmount 99 and an amount of
        /// 120 the fee is 0. Otherwise, for 2.3 kg with BaseWeight 1, BasePrice 10 and AddPrice 5,
        /// the extra 1.3 kg rounds up to 2 and the fee is 10 + 2 * 5 = 20. A FreeAmount of 0 never
        /// makes delivery free.
        /// </summary>
        public DataTable GetDeliveryAddressFee(int userAddressID, decimal totalAmount, decimal totalWeight)
        {
            // One row per deliver to the province of the address (none: not delivered there): DeliverFee for the amount and weight (kg),
            // BasePrice its fee for the first BaseWeight kg.
            return DbHelper.GetTable(DeliverFeeSelect + "WHERE f.AreaID = @p0 ORDER BY f.DeliverID", GetProvinceID(userAddressID), totalAmount, totalWeight);
        }

        public decimal GetDeliveryAddressFee(int userAddressID, byte deliverID, decimal totalAmount, decimal totalWeight)
        {
            // The parameter order follows DeliverFeeSelect: @p0 is the province, @p1 the amount,
            // @p2 the weight and @p3 the deliver. A null from Scalar becomes a fee of 0 through ??
            // 0m.
            return Convert.ToDecimal(DbHelper.Scalar("SELECT DeliverFee FROM (" + DeliverFeeSelect + "WHERE f.AreaID = @p0 AND f.DeliverID = @p3) x",
                GetProvinceID(userAddressID), totalAmount, totalWeight, deliverID) ?? 0m);
        }

        public decimal GetDeliveryAreaFee(string areaName, int deliverID, decimal totalAmount, decimal totalWeight, decimal minPayment)
        {
            // The fee to the province named at the start of areaName; at most minPayment (-1 = none), the lowest own fee of the cart's products.
            decimal fee = Convert.ToDecimal(DbHelper.Scalar("SELECT DeliverFee FROM (" + DeliverFeeSelect + "INNER JOIN Areas a ON a.AreaID = f.AreaID AND a.AreaLevel = 1 "
                + "WHERE f.DeliverID = @p3 AND (@p0 LIKE CONCAT(a.AreaName, '%') OR a.AreaName LIKE CONCAT(@p0, '%')) LIMIT 1) x",
                areaName ?? string.Empty, totalAmount, totalWeight, deliverID) ?? 0m);
            // For example, a minPayment of 8 against a fee of 20 gives 8, while -1 or a cap above
            // the fee keeps the fee.
            return minPayment >= 0 && minPayment < fee ? minPayment : fee;
        }

        /// <summary>The province (AreaID of level 1) of the address, 0 when unknown.</summary>
        private static int GetProvinceID(int userAddressID)
        {
            // From the areas that UserAddressModule.GetAreasList returns for the address, the
            // first one with AreaLevel 1 is taken as the province.
            Areas province = CreateModule<UserAddressModule>().GetAreasList(userAddressID).FirstOrDefault(a => a.AreaLevel == 1);
            return province == null ? 0 : province.AreaID;
        }

        private static void InsertOrderPromotion(MySqlTransaction transaction, int orderID, IList<OrderPromotion> orderPromotions)
        {
            // A null list is allowed and writes nothing.
            if (orderPromotions == null)
            {
                return;
            }
            foreach (OrderPromotion promotion in orderPromotions)
            {
                Command(transaction, "INSERT INTO OrderPromotion (OrderID, PromotionID, PromotionAmount, PromotionQuantity, PromotionType) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    orderID, promotion.PromotionID, promotion.PromotionAmount, promotion.PromotionQuantity, promotion.PromotionType).ExecuteNonQuery();
            }
        }

        /// <summary>Inserts the order and its lines; the new order's id.</summary>
        private static int InsertOrder(MySqlTransaction transaction, Order order, IList<OrderDetail> orderDetails, string promotionCode)
        {
            // Null RequestTime, RequestContent and promotionCode are stored as empty strings. The
            // values bind as @p0 to @p18 in the same order as the column list, so the two lists
            // must change together.
            MySqlCommand insert = Command(transaction, "INSERT INTO Orders (OrderUser, OrderStatus, OrderType, OrderTime, PaymentType, PaymentStatus, TotalAmount, "
                + "TotalWeight, PayAmount, UsedBalance, UserAddress, DeliverID, DeliverStatus, DeliverAmount, RequestTime, RequestContent, OrderSocre, WareHouse, "
                + "PromotionCode) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18)",
                order.OrderUser, order.OrderStatus, order.OrderType, order.OrderTime, order.PaymentType, order.PaymentStatus, order.TotalAmount,
                order.TotalWeight, order.PayAmount, order.UsedBalance, order.UserAddress, order.DeliverID, order.DeliverStatus, order.DeliverAmount,
                order.RequestTime ?? string.Empty, order.RequestContent ?? string.Empty, order.OrderSocre, order.WareHouse, promotionCode ?? string.Empty);
            insert.ExecuteNonQuery();
            // LastInsertedId is the auto-increment id that MySQL assigned to this insert on the
            // connection, cast to int.
            int orderID = (int)insert.LastInsertedId;
            // Each line is written with the new order's id; an empty list leaves an order with no
            // lines.
            foreach (OrderDetail detail in orderDetails)
            {
                Command(transaction, "INSERT INTO OrderDetail (OrderID, ProductID, UnitPrice, Quantity, IsGift, Amount) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    orderID, detail.ProductID, detail.UnitPrice, detail.Quantity, detail.IsGift, detail.Amount).ExecuteNonQuery();
            }
            return orderID;
        }

        /// <summary>A command of the transaction with the values as parameters @p0, @p1 ...</summary>
        private static MySqlCommand Command(MySqlTransaction transaction, string sql, params object[] args)
        {
            // Binding to the transaction's connection and the transaction itself makes each
            // statement part of it, so it commits or rolls back with the rest.
            MySqlCommand command = new MySqlCommand(sql, transaction.Connection, transaction);
            for (int i = 0; i < args.Length; i++)
            {
                // Parameter names follow argument positions, @p0 for args[0], and a null argument
                // becomes DBNull.Value, which is sent as SQL NULL.
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }
    }
}
