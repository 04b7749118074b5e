/*
 * Decides whether a product is linked to a promotion action by counting the PromotionActionProduct
 * rows for that pair.
 */
using System;
using Dalravik.DB.Access;

namespace Dalravik.DB.Service
{
    public class OrderService
    {
        /// <summary>
        /// 商品是否计入该促销行动的金额
        /// </summary>
        public static bool ValidPromotionActionProduct(int productID, int promotionActionID)
        {
            // Any count above zero gives true, so duplicate link rows still give true and no row
            // gives false.
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT COUNT(*) FROM PromotionActionProduct WHERE ProductID = @p0 AND PromotionActionID = @p1", productID, promotionActionID)) > 0;
        }
    }
}
