namespace Dalravik.DB.Entity
{
    /// <summary>The invoice requested with an order.</summary>
    public class Invoice
    {
        public string InvoiceTitle { get; set; }
        public byte InvoiceType { get; set; }
        public decimal InvoiceTotal { get; set; }
    }
}
