namespace Dalravik.DB.Entity
{
    /// <summary>A product brand; Letter is its initial.</summary>
    public class Brand
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public string Letter { get; set; }
        public string BrandLogo { get; set; }
    }
}
