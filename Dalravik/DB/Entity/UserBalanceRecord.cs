namespace Dalravik.DB.Entity
{
    /// <summary>A change of a member's balance.</summary>
    public class UserBalanceRecord
    {
        public decimal UseAmount { get; set; }
        public decimal AfterAmount { get; set; }
    }
}
