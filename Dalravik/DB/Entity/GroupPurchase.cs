namespace Dalravik.DB.Entity
{
    /// <summary>A group purchase (ordered with a voucher code).</summary>
    public class GroupPurchase
    {
        public decimal TotalAmount { get; set; }
        public decimal PayAmount { get; set; }
        public decimal DiscountAmount { get; set; }
        public byte DeliverID { get; set; }
        public decimal DeliverAmount { get; set; }
        public int AllawArea { get; set; }
    }
}
