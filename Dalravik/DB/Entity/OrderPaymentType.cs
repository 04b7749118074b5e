/*
 * Holds a checkout payment option. The PayMentTypes enum uses the OrderPaymentTypeID values 11 and
 * 15.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A payment type offered at checkout.</summary>
    public class OrderPaymentType
    {
        public int OrderPaymentTypeID { get; set; }
        public string OrderPaymentTypeName { get; set; }
        public int OrderPaymentGroup { get; set; }
        public string Bankcode { get; set; }
    }
}
