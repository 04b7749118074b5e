namespace Dalravik.DB.Entity
{
    /// <summary>A promotion action giving a gift from AllowAmount on.</summary>
    public class PromotionAction
    {
        public int PromotionActionID { get; set; }
        public int CategoryID { get; set; }
        public string ActionMark { get; set; }
        public string ProductInd { get; set; }
        public decimal AllowAmount { get; set; }
        public decimal SaleAmount { get; set; }
    }
}
