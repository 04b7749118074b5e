using System;
using System.Data;
using Dalravik.DB.Access;

namespace Dalravik.DB.Service
{
    public class SecKillService
    {
        /// <summary>
        /// The running sec-kill of the product (SecKillPrice, TotalQty, DailyQty); no row when there is none.
        /// </summary>
        public static DataTable GetSecKillByProductId(int productID, int secKillID)
        {
            return DbHelper.GetTable(
                "SELECT SecKillID, ProductID, SecKillPrice, TotalQty, DailyQty FROM SecKill "
                + "WHERE ProductID = @p0 AND SecKillID = @p1 AND StartDate <= NOW() AND EndDate > NOW()",
                productID, secKillID);
        }
    }
}
