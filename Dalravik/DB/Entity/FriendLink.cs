namespace Dalravik.DB.Entity
{
    /// <summary>A friend link; an empty Logo means a text link.</summary>
    public class FriendLink
    {
        public string LinkName { get; set; }
        public string LinkURL { get; set; }
        public string Logo { get; set; }
    }
}
