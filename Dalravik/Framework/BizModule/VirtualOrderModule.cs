using System.Data;
using Dalravik.DB.Access;

namespace Dalravik.Framework.BizModule
{
    public class VirtualOrderModule : BizModule
    {
        /// <summary>
        /// The recharge orders (RechargeStatus 1 waiting, 2 recharged; 0 = all) placed from startTime to endTime, both days included
        /// ("" = no bound): OrderID, RechargeNumber, ProductSpec (the face value), OrderTime, RechargeStatus.
        /// </summary>
        public DataTable SearchVirtualOrderList(int rechargeStatus, string startTime, string endTime)
        {
            return DbHelper.GetTable("SELECT r.OrderID, r.RechargeNumber, p.ProductSpec, o.OrderTime, r.RechargeStatus FROM RechargeOrder r "
                + "INNER JOIN Orders o ON o.OrderID = r.OrderID INNER JOIN OrderDetail d ON d.OrderID = r.OrderID INNER JOIN Product p ON p.ProductID = d.ProductID "
                + "WHERE (@p0 = 0 OR r.RechargeStatus = @p0) AND (@p1 = '' OR DATE(o.OrderTime) >= @p1) AND (@p2 = '' OR DATE(o.OrderTime) <= @p2) "
                + "ORDER BY o.OrderTime, r.OrderID", rechargeStatus, startTime ?? string.Empty, endTime ?? string.Empty);
        }

        /// <summary>
        /// Records the wave (the values as given) of each listed recharge order and marks the order recharged.
        /// </summary>
        public void InsertVirtualWaveInfo(int waveType, int waveStatus, string creator, string modifier, int rechargeType, int rechargeStatus, string[] orderIDs, int orderStatus)
        {
            foreach (string orderID in orderIDs)
            {
                DbHelper.Execute("INSERT INTO VirtualWaveInfo (OrderID, WaveType, WaveStatus, Creator, Modifier, RechargeType, RechargeStatus, OrderStatus, CreateTime) "
                    + "SELECT OrderID, @p1, @p2, @p3, @p4, @p5, @p6, @p7, NOW() FROM RechargeOrder WHERE OrderID = @p0; "
                    + "UPDATE RechargeOrder SET RechargeStatus = 2 WHERE OrderID = @p0",
                    orderID, waveType, waveStatus, creator, modifier, rechargeType, rechargeStatus, orderStatus);
            }
        }
    }
}
