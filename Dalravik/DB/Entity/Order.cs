/*
 * Holds an order header as plain properties for DbHelper mapping. The status, type and payment
 * fields are bytes, so ConvertTo narrows their column values with Convert.ChangeType and throws on
 * values above 255.
 */
using System;

namespace Dalravik.DB.Entity
{
    /// <summary>An order header.</summary>
    public class Order
    {
        public int OrderID { get; set; }
        public int OrderUser { get; set; }
        /// <summary>
        /// Holds the values named by the OrderStatuses and OrderStatus enums, where 1 marks a new
        /// order.
        /// </summary>
        public byte OrderStatus { get; set; }
        public byte OrderType { get; set; }
        public DateTime OrderTime { get; set; }
        public byte PaymentType { get; set; }
        public byte PaymentStatus { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalWeight { get; set; }
        public decimal PayAmount { get; set; }
        public decimal UsedBalance { get; set; }
        public int UserAddress { get; set; }
        public byte DeliverID { get; set; }
        /// <summary>
        /// A value of 0 means the order has not been delivered, matching
        /// OrderDeliverStatus.NotDelivery and OrderFlag.DeliverFlag.Ready.
        /// </summary>
        public byte DeliverStatus { get; set; }
        public decimal DeliverAmount { get; set; }
        public string RequestTime { get; set; }
        public string RequestContent { get; set; }
        public int OrderSocre { get; set; }
        public short WareHouse { get; set; }
    }
}
