/*
 * Reads running group purchases and their products, and checks and spends the vouchers
 * (GroupPurchaseCode) and promotion codes (GroupPromotionCode) that pay for them. A code row whose
 * OrderID is 0 counts as unused here. UpdateCodeUse, and OrderModule.CreateGpasOrder for vouchers,
 * mark a code as used by writing the order's id into it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class GroupPurchaseModule : BizModule
    {
        /// <summary>
        /// 正在进行的团购; 没有时为 null
        /// </summary>
        public GroupPurchase GetUsableGpasInfo(int gpasId)
        {
            // Both StartDate and EndDate are inclusive, so a group purchase is still usable at its
            // exact end time.
            return DbHelper.First<GroupPurchase>(
                "SELECT TotalAmount, PayAmount, DiscountAmount, DeliverID, DeliverAmount, AllawArea FROM GroupPurchase "
                + "WHERE GroupPurchaseID = @p0 AND StartDate <= NOW() AND EndDate >= NOW()", gpasId);
        }

        /// <summary>
        /// 团购的商品及数量 (商品ID -> 数量)
        /// </summary>
        public Dictionary<int, int> GetProductQuantity(int gpasId)
        {
            // ToDictionary throws if a product appears twice for the same group purchase.
            return DbHelper.GetTable("SELECT ProductID, Quantity FROM GroupPurchaseProduct WHERE GroupPurchaseID = @p0 ORDER BY ProductID", gpasId)
                .AsEnumerable().ToDictionary(r => Convert.ToInt32(r["ProductID"]), r => Convert.ToInt32(r["Quantity"]));
        }

        /// <summary>
        /// 团购券是该团购的且未使用
        /// </summary>
        public bool ValidGpasCode(int gpasId, string code)
        {
            // A voucher already tied to an order, or one belonging to another group purchase,
            // counts 0 and gives false.
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT COUNT(*) FROM GroupPurchaseCode WHERE GroupPurchaseID = @p0 AND VoucherCode = @p1 AND OrderID = 0", gpasId, code)) > 0;
        }

        /// <summary>
        /// 团购券可购买的件数 (已使用或团购未在进行为 0) -> 团购ID; 无此团购券为空
        /// </summary>
        public Dictionary<int, int> ValidGpasCode(string code)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            DataRow row = DbHelper.GetRow(
                "SELECT c.GroupPurchaseID, CASE WHEN c.OrderID = 0 AND g.StartDate <= NOW() AND g.EndDate >= NOW() "
                + "THEN (SELECT IFNULL(SUM(Quantity), 0) FROM GroupPurchaseProduct WHERE GroupPurchaseID = c.GroupPurchaseID) ELSE 0 END AS Number "
                + "FROM GroupPurchaseCode c INNER JOIN GroupPurchase g ON g.GroupPurchaseID = c.GroupPurchaseID WHERE c.VoucherCode = @p0", code);
            if (row != null)
            {
                // The key is the number of pieces the voucher can buy and the value is the group
                // purchase. For example, an unused voucher of a running purchase with product
                // quantities 2 and 1 gives {3: id}, while a used voucher gives {0: id}.
                result.Add(Convert.ToInt32(row["Number"]), Convert.ToInt32(row["GroupPurchaseID"]));
            }
            return result;
        }

        /// <summary>
        /// 可用优惠码的商品及数量 (商品ID -> 数量); 无效或已用为空
        /// </summary>
        public Dictionary<int, int> GetPromotionProduct(string promotionCode)
        {
            Dictionary<int, int> products = new Dictionary<int, int>();
            DataRow row = DbHelper.GetRow(
                "SELECT ProductID, Quantity FROM GroupPromotionCode WHERE PromotionCode = @p0 AND OrderID = 0 AND EndDate >= NOW()", promotionCode);
            if (row != null)
            {
                // GetRow yields at most one row, so the dictionary holds no more than one product.
                products.Add(Convert.ToInt32(row["ProductID"]), Convert.ToInt32(row["Quantity"]));
            }
            return products;
        }

        /// <summary>
        /// 优惠码还可购买的数量; 0 为无效或已用
        /// </summary>
        public int CheckGroupCode(string promotionCode)
        {
            // Convert.ToInt32 turns a null result into 0, which is how an unknown code becomes 0.
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT Quantity FROM GroupPromotionCode WHERE PromotionCode = @p0 AND OrderID = 0 AND EndDate >= NOW()", promotionCode));
        }

        public void UpdateCodeUse(Dictionary<string, int> promotionCodes, int orderID)
        {
            // The cart's group-buy promotion codes are used by the order.
            foreach (string code in promotionCodes.Keys)
            {
                // The OrderID = 0 condition leaves a code already spent on another order
                // unchanged.
                DbHelper.Execute("UPDATE GroupPromotionCode SET OrderID = @p1 WHERE PromotionCode = @p0 AND OrderID = 0", code, orderID);
            }
        }

        public IList<int> GetGroupProductID(int orderID)
        {
            // The order's products paid on a group-buy site (by a promotion code).
            return DbHelper.GetTable("SELECT ProductID FROM GroupPromotionCode WHERE OrderID = @p0", orderID).AsEnumerable().Select(r => Convert.ToInt32(r["ProductID"])).ToList();
        }
    }
}
