using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 商品评论与反馈
    /// </summary>
    public class ProductCommentModule : BizModule
    {
        /// <summary>
        /// Number of comments a page shows
        /// </summary>
        private const int CommentCount = 5;

        /// <summary>
        /// 最新的商品评论, categoryID 为 0 时不限分类, 否则为该分类或其下级分类的商品;
        /// pageID 为显示评论的页面 (1 = 首页, 3 = 分类列表), 各页面取数相同
        /// </summary>
        public DataTable GetProductComment(int categoryID, int pageID)
        {
            return DbHelper.GetTable(
                "SELECT pc.CommentID, pc.ProductID, p.ProductName, p.ProductDesc, p.CategoryID, p.Size80, pc.UserID, pc.UserName, "
                + "pc.RankRate, pc.CommentTitle, pc.CommentContent, pc.CommentDate, pc.ReplyID "
                + "FROM ProductComment pc "
                + "INNER JOIN Product p ON p.ProductID = pc.ProductID "
                + "INNER JOIN Category c ON c.CategoryID = p.CategoryID "
                + "WHERE @p0 = 0 OR p.CategoryID = @p0 OR c.ParentID = @p0 "
                + "ORDER BY pc.CommentDate DESC, pc.CommentID DESC LIMIT @p1",
                categoryID, CommentCount);
        }

        public IList<ProductComment> GetProductFeedBack(int productID)
        {
            throw new NotImplementedException();
        }

        public int AddProductComment(ProductComment comment)
        {
            throw new NotImplementedException();
        }

        public int AddProductFeedBack(int productID, int userID, string userMail, string nickName, string content)
        {
            throw new NotImplementedException();
        }
    }
}
