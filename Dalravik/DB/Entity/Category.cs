/*
 * Holds one category row. DbHelper.ToList fills it by column name, ignoring case, and leaves NULL
 * columns at their defaults.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A product category.</summary>
    public class Category
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public int CategoryLevel { get; set; }
        public int ParentID { get; set; }
    }
}
