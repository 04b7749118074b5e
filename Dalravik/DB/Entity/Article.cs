/*
 * Holds one Article row, which ArticleModule reads through DbHelper.List and First by matching
 * column names.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A news, information or help article.</summary>
    public class Article
    {
        public int ArticleID { get; set; }
        public int ArticleType { get; set; }
        public System.DateTime CreateDate { get; set; }
        public string ArticleTitle { get; set; }
        public string ArticleContent { get; set; }
    }
}
