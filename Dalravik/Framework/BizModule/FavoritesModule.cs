/*
 * Stores and lists a member's favourite products, and lists the member's product comments with
 * each product's average rating. Both favourites lists build on FavoritesSql, so they return the
 * same columns, newest first. The paged one appends an offset and a count and reports the total
 * through an out parameter.
 */
using System;
using System.Data;
using Dalravik.DB.Access;

namespace Dalravik.Framework.BizModule
{
    public class FavoritesModule : BizModule
    {
        private const string FavoritesSql = "SELECT f.ProductID, p.ProductName, p.SalePrice, p.MarketPrice, p.Size80, p.Size125, f.AddTime "
            + "FROM Favorites f JOIN Product p ON p.ProductID = f.ProductID WHERE f.UserID = @p0 ORDER BY f.AddTime DESC, f.FavoriteID DESC";

        /// <summary>
        /// INSERT IGNORE turns a duplicate into zero affected rows instead of an error.
        /// </summary>
        public int AddFavorites(int userID, int productID)
        {
            // 1 when added, 0 when the product is already a favourite of the member.
            return DbHelper.Execute("INSERT IGNORE INTO Favorites (UserID, ProductID, AddTime) VALUES (@p0, @p1, NOW())", userID, productID);
        }

        public int DelFavorites(int userID, int productID)
        {
            return DbHelper.Execute("DELETE FROM Favorites WHERE UserID = @p0 AND ProductID = @p1", userID, productID);
        }

        public DataTable GetCommentList(int userID)
        {
            // Average is computed over every comment on the product, not only this member's
            // comments.
            return DbHelper.GetTable("SELECT c.ProductID, p.ProductName, p.ProductDesc, p.CategoryID, c.CommentID AS commentID, c.RankRate, c.CommentTitle, c.CommentContent, "
                + "c.UserID, c.CommentDate, c.ReplyID, c.CommentState, (SELECT AVG(x.RankRate) FROM ProductComment x WHERE x.ProductID = c.ProductID) AS Average "
                + "FROM ProductComment c JOIN Product p ON p.ProductID = c.ProductID WHERE c.UserID = @p0 ORDER BY c.CommentDate DESC, c.CommentID DESC", userID);
        }

        public DataTable GetUserFavoritesList(int userID, int top)
        {
            return DbHelper.GetTable(FavoritesSql + " LIMIT @p1", userID, top);
        }

        public DataTable GetUserFavoritesList(int userID, int pageIndex, int pageSize, out int total)
        {
            total = Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM Favorites f JOIN Product p ON p.ProductID = f.ProductID WHERE f.UserID = @p0", userID));
            // The offset is (pageIndex - 1) * pageSize, so page 3 of 10 gives LIMIT 20, 10. total
            // is counted through the same join as the rows.
            return DbHelper.GetTable(FavoritesSql + " LIMIT @p1, @p2", userID, (pageIndex - 1) * pageSize, pageSize);
        }
    }
}
