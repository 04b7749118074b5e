/*
 * Holds a coupon as plain properties. When it is filled through DbHelper.ConvertTo, the byte
 * fields PromotionCodeStatus, PromotionCodeGroup and PromotionType need column values within
 * 0–255.
 */
using System;

namespace Dalravik.DB.Entity
{
    /// <summary>A coupon.</summary>
    public class PromotionCode
    {
        public string CodeValue { get; set; }
        public string PromotionTitle { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue when the mapped column is NULL, because ToList skips NULL
        /// values.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int UsedLimit { get; set; }
        public byte PromotionCodeStatus { get; set; }
        public decimal PromotionAmount { get; set; }
        public decimal OrderAmount { get; set; }
        public bool AllowReUsed { get; set; }
        public byte PromotionCodeGroup { get; set; }
        public byte PromotionType { get; set; }
        public int PromotionPageID { get; set; }
        public string CrossPromotionInd { get; set; }
    }
}
