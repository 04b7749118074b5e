using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 文章 (新闻公告、资讯导购、帮助)、友情链接与促销活动
    /// </summary>
    public class ArticleModule : BizModule
    {
        /// <summary>
        /// Article.ArticleType of the shopping information (资讯导购)
        /// </summary>
        private const int InformationType = 2;

        private const string ArticleColumns = "SELECT ArticleID, ArticleType, ArticleTitle, ArticleContent, CreateDate FROM Article ";

        /// <summary>
        /// The current activity of a type: the first by start date that has not ended
        /// </summary>
        private const string CurrentActivity = "(SELECT ActivityID FROM SaleActivity WHERE ActivityType = @p0 AND EndDate > NOW() ORDER BY StartDate, ActivityID LIMIT 1)";

        /// <summary>
        /// 最新的若干篇某类文章
        /// </summary>
        public IList<Article> GetArticleList(int articleType, int size)
        {
            return DbHelper.List<Article>(
                ArticleColumns + "WHERE ArticleType = @p0 ORDER BY CreateDate DESC, ArticleID DESC LIMIT @p1",
                articleType, size);
        }

        /// <summary>
        /// 最新的若干篇资讯导购
        /// </summary>
        public IList<Article> GetInformationList(int size)
        {
            return GetArticleList(InformationType, size);
        }

        public IList<Article> GetInformationList(int pageID, int pageSize, out int total)
        {
            throw new NotImplementedException();
        }

        public IList<Article> GetCategoryList(int categoryID, int pageID, int pageSize, out int total)
        {
            throw new NotImplementedException();
        }

        public Article GetNewsDetail(int articleID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 友情链接, size 为 0 时取全部
        /// </summary>
        public IList<FriendLink> GetFriendLinkList(int size)
        {
            string sql = "SELECT LinkID, LinkName, LinkURL, Logo, OrderID FROM FriendLink ORDER BY OrderID, LinkID";
            if (size > 0)
            {
                sql += " LIMIT @p0";
            }
            return DbHelper.List<FriendLink>(sql, size);
        }

        /// <summary>
        /// 当前 (或即将开始) 的某类促销活动 (1 = 半价/周年庆, 2 = 抢购):
        /// Tables[0] 活动 (StartDate, EndDate, Title, HeadURL), Tables[1] 分组 (SaleGroupID, GroupName),
        /// Tables[2] 商品 (GroupID = 分组, ListOrderID, 价格与库存)
        /// </summary>
        public DataSet GetHalfProduct(int type)
        {
            return DbHelper.GetDataSet(
                "SELECT ActivityID, Title, HeadURL, StartDate, EndDate FROM SaleActivity WHERE ActivityID = " + CurrentActivity + ";"
                + "SELECT SaleGroupID, GroupName, OrderID FROM SaleGroup WHERE ActivityID = " + CurrentActivity + " ORDER BY OrderID, SaleGroupID;"
                + "SELECT sp.PanicbuyGroup AS GroupID, sp.ListOrderID, sp.SalePromotionID, p.ProductID, p.ProductName, p.ProductDesc, "
                + "p.MarketPrice, p.SalePrice, sp.SalePromotionPrice, p.Size80, p.Size125, p.Size220, p.Inventory AS inverntory, p.SaleType, "
                + "sp.BuyNumType, sp.AllowQuantity, sp.TotalQuantity "
                + "FROM SalePromotion sp "
                + "INNER JOIN SaleGroup g ON g.SaleGroupID = sp.PanicbuyGroup "
                + "INNER JOIN Product p ON p.ProductID = sp.ProductID "
                + "WHERE g.ActivityID = " + CurrentActivity + " ORDER BY g.OrderID, sp.ListOrderID, sp.SalePromotionID",
                type);
        }

        public DataSet GetPromotionDetail(int ptID)
        {
            throw new NotImplementedException();
        }
    }
}
