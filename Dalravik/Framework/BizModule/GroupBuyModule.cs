using System;
using System.Collections.Generic;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class GroupBuyModule : BizModule
    {
        /// <summary>
        /// Running deals with their product's category and description; BuyNum = units bought in orders not cancelled (status 2)
        /// </summary>
        private const string RunningGroupBuy = "SELECT g.GroupID, g.GroupTitle, g.ProductID, p.CategoryID, p.ProductDesc, g.Description, g.MarketPrice, "
            + "g.SalePrice, g.StartDate, g.EndDate, (SELECT IFNULL(SUM(b.Quantity), 0) FROM GroupBuyOrder b INNER JOIN Orders o ON o.OrderID = b.OrderID "
            + "WHERE b.GroupID = g.GroupID AND o.OrderStatus <> 2) AS BuyNum "
            + "FROM GroupBuy g INNER JOIN Product p ON p.ProductID = g.ProductID WHERE g.StartDate <= NOW() AND g.EndDate > NOW() ";

        /// <summary>
        /// 地区 (0 为全部地区的团购) 正在进行的团购; groupID 为 0 时取最早开始的一个; 没有时为 null
        /// </summary>
        public GroupBuy GetGroupBuy(int groupID, int area)
        {
            return DbHelper.First<GroupBuy>(
                RunningGroupBuy + "AND g.Area IN (0, @p1) AND (@p0 = 0 OR g.GroupID = @p0) ORDER BY g.StartDate, g.GroupID LIMIT 1", groupID, area);
        }

        /// <summary>
        /// 正在进行的团购
        /// </summary>
        public IList<GroupBuy> GetGroupBuyList()
        {
            return DbHelper.List<GroupBuy>(RunningGroupBuy + "ORDER BY g.GroupID");
        }

        /// <summary>
        /// 地区正在进行的其他团购 (不含 groupID)
        /// </summary>
        public IList<GroupBuy> GetGroupBuyList(int groupID, int area)
        {
            return DbHelper.List<GroupBuy>(RunningGroupBuy + "AND g.Area IN (0, @p1) AND g.GroupID <> @p0 ORDER BY g.GroupID", groupID, area);
        }

        /// <summary>
        /// 该商品正在进行的团购 (GroupID), 没有时为 0
        /// </summary>
        public int GetIsGroupBuy(int productID)
        {
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT GroupID FROM GroupBuy WHERE ProductID = @p0 AND StartDate <= NOW() AND EndDate > NOW() ORDER BY StartDate, GroupID LIMIT 1",
                productID));
        }

        /// <summary>
        /// 团购已售出的件数 (不计已取消的订单)
        /// </summary>
        public int GetTotalBuyNum(int groupID)
        {
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT IFNULL(SUM(b.Quantity), 0) FROM GroupBuyOrder b INNER JOIN Orders o ON o.OrderID = b.OrderID WHERE b.GroupID = @p0 AND o.OrderStatus <> 2",
                groupID));
        }

        public void InsertGroupBuyOrder(int orderID)
        {
            // The order's lines of products in a running group-buy deal count for the deal.
            DbHelper.Execute("INSERT INTO GroupBuyOrder (GroupID, OrderID, ProductID, Quantity) SELECT g.GroupID, d.OrderID, g.ProductID, SUM(d.Quantity) "
                + "FROM OrderDetail d INNER JOIN GroupBuy g ON g.ProductID = d.ProductID AND g.StartDate <= NOW() AND g.EndDate > NOW() "
                + "WHERE d.OrderID = @p0 AND d.IsGift = 0 GROUP BY g.GroupID, d.OrderID, g.ProductID", orderID);
        }
    }
}
