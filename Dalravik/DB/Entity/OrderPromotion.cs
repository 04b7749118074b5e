/*
 * Plain data holder for one promotion applied to an order.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A promotion applied to an order.</summary>
    public class OrderPromotion
    {
        public int PromotionID { get; set; }
        public decimal PromotionAmount { get; set; }
        public short PromotionQuantity { get; set; }
        /// <summary>
        /// 0 and 1 are BuyNumType values; 2 is a product group.
        /// </summary>
        public byte PromotionType { get; set; }
    }
}
