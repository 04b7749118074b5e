/*
 * Holds a product in the shape used by lists. ProductService.GetProduct fills it through
 * DbHelper.First, and any property its SELECT omits keeps its default value.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A product as shown in lists.</summary>
    public class ProductListItem
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductDesc { get; set; }
        public string ProductSpec { get; set; }
        public string KeyWord { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// GetProduct selects neither CategoryName nor BrandName, so both stay null on its results,
        /// and IsGift, ListOrderID and the Size flags stay false or 0.
        /// </summary>
        public string CategoryName { get; set; }
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public decimal MarketPrice { get; set; }
        public decimal SalePrice { get; set; }
        public decimal UnitWeight { get; set; }
        public bool IsGift { get; set; }
        public int ListOrderID { get; set; }
        public bool Size80 { get; set; }
        public bool Size125 { get; set; }
        public bool Size220 { get; set; }
    }
}
