/*
 * Holds one order line. Quantity and IsGift depend on ConvertTo narrowing numeric columns into
 * short and bool.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>An order line.</summary>
    public class OrderDetail
    {
        public int ProductID { get; set; }
        public decimal UnitPrice { get; set; }
        public short Quantity { get; set; }
        public bool IsGift { get; set; }
        public decimal Amount { get; set; }
    }
}
