namespace Dalravik.DB.Entity
{
    /// <summary>A product bundle sold at a discount (GroupPrice).</summary>
    public class ProductGroup
    {
        public int ProductGroupID { get; set; }
        public string ProductGroupName { get; set; }
        public decimal GroupPrice { get; set; }
        public int ScoreRule { get; set; }
    }
}
