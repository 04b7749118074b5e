namespace Dalravik.DB.Entity
{
    /// <summary>A contestant of the shopping girl contest.</summary>
    public class Girl
    {
        public int BeautyID { get; set; }
        public string UserName { get; set; }
        public int VoteNum { get; set; }
    }
}
