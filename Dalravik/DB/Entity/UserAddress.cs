/*
 * Holds a delivery address as settable properties. When it is filled through DbHelper.ToList, NULL
 * columns leave the strings null, AreaID at 0 and IsDefault false.
 */
namespace Dalravik.DB.Entity
{
    /// <summary>A delivery address of a member.</summary>
    public class UserAddress
    {
        public int UserAddressID { get; set; }
        public int UserID { get; set; }
        public string AddressTitle { get; set; }
        public string RealName { get; set; }
        public int AreaID { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string Telephone { get; set; }
        public string Cellphone { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// A numeric column value of 0 or 1 converts to false or true through Convert.ChangeType.
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
