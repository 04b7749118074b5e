/*
 * Holds one product comment as settable properties. RankRate is a byte, so mapping a column value
 * above 255 throws OverflowException. ArticleModule averages the same column in SQL.
 */
using System;

namespace Dalravik.DB.Entity
{
    /// <summary>A product comment.</summary>
    public class ProductComment
    {
        public int ProductID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public byte RankRate { get; set; }
        public string CommentTitle { get; set; }
        public string CommentContent { get; set; }
        public int ReplyID { get; set; }
        public DateTime CommentDate { get; set; }
    }
}
