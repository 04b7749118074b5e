using System;
using Dalravik.DB.Access;

namespace Dalravik.DB.Service
{
    public class OrderSecKill
    {
        /// <summary>Orders of the sec-kill not cancelled (Orders.OrderStatus 2).</summary>
        private const string LiveRecords = "FROM OrderSecKill r INNER JOIN Orders o ON o.OrderID = r.OrderID WHERE o.OrderStatus <> 2 AND r.SecKillID = @p0 ";

        /// <summary>
        /// Today's orders of the product's sec-kill.
        /// </summary>
        public static int CountSecKillOrder(int productID, int secKillID)
        {
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT COUNT(*) " + LiveRecords + "AND r.CreateDate >= CURDATE() AND r.SecKillID IN (SELECT SecKillID FROM SecKill WHERE ProductID = @p1)",
                secKillID, productID));
        }

        /// <summary>
        /// The member has an order of the sec-kill already.
        /// </summary>
        public static bool CoutUserSecKill(int secKillID, int userID)
        {
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) " + LiveRecords + "AND r.UserID = @p1", secKillID, userID)) > 0;
        }

        public static void InsertNewRecord(int secKillID, int orderID, int userID)
        {
            DbHelper.Execute("INSERT INTO OrderSecKill (SecKillID, OrderID, UserID, CreateDate) VALUES (@p0, @p1, @p2, NOW())", secKillID, orderID, userID);
        }
    }
}
