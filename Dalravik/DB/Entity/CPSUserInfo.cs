/*
 * Holds a member's referral data as settable properties. When it is filled through
 * DbHelper.ToList, Type needs a column value that ChangeType can fit into a byte (0–255).
 */
using System;

namespace Dalravik.DB.Entity
{
    /// <summary>Where a member came from (CPS partner referral).</summary>
    public class CPSUserInfo
    {
        public int UserID { get; set; }
        public int IntroducerID { get; set; }
        public string SourceUserID { get; set; }
        public string SourceIP { get; set; }
        public string SourceURL { get; set; }
        public byte Type { get; set; }
        public DateTime VisitDate { get; set; }
    }
}
