using System;

namespace Dalravik.DB.Entity
{
    /// <summary>A change of a member's score (points).</summary>
    public class UserScoreRecord
    {
        public int Score { get; set; }
        public int RecordType { get; set; }
        public DateTime RecordTime { get; set; }
    }
}
