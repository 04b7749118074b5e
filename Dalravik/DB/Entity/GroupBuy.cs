/*
 * Holds one group-buy offer as settable properties. When it is filled through DbHelper.ToList, a
 * NULL StartDate or EndDate stays DateTime.MinValue, and NULL prices or BuyNum stay 0.
 */
using System;

namespace Dalravik.DB.Entity
{
    /// <summary>A group buy offer of one product.</summary>
    public class GroupBuy
    {
        public int GroupID { get; set; }
        public string GroupTitle { get; set; }
        public int ProductID { get; set; }
        public int CategoryID { get; set; }
        public string ProductDesc { get; set; }
        public string Description { get; set; }
        public decimal MarketPrice { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int BuyNum { get; set; }
    }
}
