namespace Dalravik.DB.Entity
{
    /// <summary>An area (province 1, city 2, district 3); ParentID links to the upper level.</summary>
    public class Areas
    {
        public int AreaID { get; set; }
        public string AreaName { get; set; }
        public int AreaLevel { get; set; }
        public int ParentID { get; set; }
    }
}
