using System;

namespace Dalravik.DB.Entity
{
    /// <summary>An image ad; Type 1 flash slide, 2 group ad, 3 index ad, 4 text ad.</summary>
    public class RecommendImages
    {
        public int CategoryID { get; set; }
        public int Type { get; set; }
        public int RankRate { get; set; }
        public DateTime ShowDate { get; set; }
        public string ImgURL { get; set; }
        public string ImgTitle { get; set; }
        public string LinkURL { get; set; }
    }
}
