namespace Dalravik.DB.Entity
{
    /// <summary>A home page navigation entry: a parent (CategoryID, CategoryName) and one child; NavigType 0 = category, 1 = brand.</summary>
    public class CategoryNavig
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public int NavigType { get; set; }
        public int ChildID { get; set; }
        public string ChildName { get; set; }
    }
}
