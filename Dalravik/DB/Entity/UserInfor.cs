/*
 * Plain data holder for a member's balance and activation flag.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A member's account information.</summary>
    public class UserInfor
    {
        public decimal Balance { get; set; }
        public bool IsActivation { get; set; }
    }
}
