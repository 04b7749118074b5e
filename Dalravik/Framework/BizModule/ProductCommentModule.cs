/*
 * Reads and writes product comments and product questions through DbHelper, with positional @pN
 * parameters bound to the arguments by index. GetProductComment feeds the newest comments across a
 * category tree to list pages, GetProductFeedBack lists one product's comments, and the two Add
 * methods insert rows stamped with the database's NOW().
 */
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
        /// 最新的商品评论, categoryID 为 0 时不限分类, 否则为该分类或其下两级分类的商品;
        /// pageID 为显示评论的页面 (1 = 首页, 3 = 分类列表), 各页面取数相同
        /// </summary>
        public DataTable GetProductComment(int categoryID, int pageID)
        {
            // @p0 matches the product's own category, its parent or its grandparent, and
            // categoryID 0 makes the first test true for every comment; the LEFT JOIN keeps
            // products whose category has no parent. pageID is not passed to the query, and at
            // most CommentCount (5) rows come back, with ties on date broken by the higher
            // CommentID.
            return DbHelper.GetTable(
                "SELECT pc.CommentID, pc.ProductID, p.ProductName, p.ProductDesc, p.CategoryID, p.Size80, pc.UserID, pc.UserName, "
                + "pc.RankRate, pc.CommentTitle, pc.CommentContent, pc.CommentDate, pc.ReplyID "
                + "FROM ProductComment pc "
                + "INNER JOIN Product p ON p.ProductID = pc.ProductID "
                + "INNER JOIN Category c ON c.CategoryID = p.CategoryID "
                + "LEFT JOIN Category cp ON cp.CategoryID = c.ParentID "
                + "WHERE @p0 = 0 OR p.CategoryID = @p0 OR c.ParentID = @p0 OR cp.ParentID = @p0 "
                + "ORDER BY pc.CommentDate DESC, pc.CommentID DESC LIMIT @p1",
                categoryID, CommentCount);
        }

        /// <summary>
        /// 商品的评论, 最新的在前
        /// </summary>
        public IList<ProductComment> GetProductFeedBack(int productID)
        {
            // CommentID breaks ties between comments with the same CommentDate, even though that
            // column is not selected.
            return DbHelper.List<ProductComment>(
                "SELECT ProductID, UserID, UserName, RankRate, CommentTitle, CommentContent, CommentDate, ReplyID FROM ProductComment "
                + "WHERE ProductID = @p0 ORDER BY CommentDate DESC, CommentID DESC",
                productID);
        }

        /// <summary>
        /// 添加评论, 返回添加的行数
        /// </summary>
        public int AddProductComment(ProductComment comment)
        {
            // CommentDate comes from the database clock, so any date set on comment is not stored;
            // the seven arguments map to @p0..@p6 in the order listed.
            return DbHelper.Execute(
                "INSERT INTO ProductComment (ProductID, UserID, UserName, RankRate, CommentTitle, CommentContent, CommentDate, ReplyID) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, NOW(), @p6)",
                comment.ProductID, comment.UserID, comment.UserName, comment.RankRate, comment.CommentTitle, comment.CommentContent, comment.ReplyID);
        }

        /// <summary>
        /// 添加商品咨询, 返回添加的行数
        /// </summary>
        public int AddProductFeedBack(int productID, int userID, string userMail, string nickName, string content)
        {
            return DbHelper.Execute(
                "INSERT INTO ProductFeedBack (ProductID, UserID, UserMail, NickName, Content, CreateDate) VALUES (@p0, @p1, @p2, @p3, @p4, NOW())",
                productID, userID, userMail, nickName, content);
        }
    }
}
