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

        private const string ArticleSelect = "SELECT ArticleID, ArticleType, ArticleTitle, ArticleContent, CreateDate FROM Article ";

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
                ArticleSelect + "WHERE ArticleType = @p0 ORDER BY CreateDate DESC, ArticleID DESC LIMIT @p1",
                articleType, size);
        }

        /// <summary>
        /// 最新的若干篇资讯导购
        /// </summary>
        public IList<Article> GetInformationList(int size)
        {
            return GetArticleList(InformationType, size);
        }

        /// <summary>
        /// 资讯导购的一页, total 为总篇数
        /// </summary>
        public IList<Article> GetInformationList(int pageID, int pageSize, out int total)
        {
            return GetCategoryList(InformationType, pageID, pageSize, out total);
        }

        /// <summary>
        /// 某类文章 (categoryID 为 ArticleType) 的一页, 最新的在前; total 为该类总篇数
        /// </summary>
        public IList<Article> GetCategoryList(int categoryID, int pageID, int pageSize, out int total)
        {
            total = Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM Article WHERE ArticleType = @p0", categoryID));
            return DbHelper.List<Article>(
                ArticleSelect + "WHERE ArticleType = @p0 ORDER BY CreateDate DESC, ArticleID DESC LIMIT @p1 OFFSET @p2",
                categoryID, pageSize, (pageID - 1) * pageSize);
        }

        /// <summary>
        /// 一篇文章 (新闻、资讯或帮助), 不存在时为 null
        /// </summary>
        public Article GetNewsDetail(int articleID)
        {
            return DbHelper.First<Article>(ArticleSelect + "WHERE ArticleID = @p0", articleID);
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

        /// <summary>
        /// 促销专题页: Tables[0] 专题 (PromotionPageTitle, HeaderHtml, BottomHtml, columnCount 每行商品数), Tables[1] 专题的商品
        /// (分类、品牌、价格、图片、评论与库存); 无此专题时 Tables[0] 为空
        /// </summary>
        public DataSet GetPromotionDetail(int ptID)
        {
            return DbHelper.GetDataSet(
                "SELECT PromotionPageTitle, HeaderHtml, BottomHtml, ColumnCount AS columnCount FROM PromotionPage WHERE PromotionPageID = @p0;"
                + "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.MarketPrice, p.SalePrice, p.Size125, p.Size220, p.Inventory AS inverntory, "
                + "p.SaleType, p.BrandID, p.CategoryID, c.CategoryName, pp.ListOrderID, "
                + "IFNULL((SELECT AVG(RankRate) FROM ProductComment WHERE ProductID = p.ProductID), 0) AS AverageRank, "
                + "(SELECT COUNT(*) FROM ProductComment WHERE ProductID = p.ProductID) AS CommentTotal "
                + "FROM PromotionPageProduct pp "
                + "INNER JOIN Product p ON p.ProductID = pp.ProductID "
                + "INNER JOIN Category c ON c.CategoryID = p.CategoryID "
                + "WHERE pp.PromotionPageID = @p0 ORDER BY pp.ListOrderID, p.ProductID",
                ptID);
        }
    }
}
