/*
 * Reads and writes members' delivery addresses in table UserAddress through DbHelper, and resolves
 * an address's area through the Areas table. An address saved as default first clears the flag on
 * the member's other addresses. Deletion only reaches rows of the signed-in member, and never
 * while the request is anonymous. Area names are built by following ParentID links from the
 * address's area up to its province.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;

namespace Dalravik.Framework.BizModule
{
    public class UserAddressModule : BizModule
    {
        /// <summary>
        /// Returns the new row's id and also stores it in address.UserAddressID, so the caller's
        /// object reflects the saved row.
        /// </summary>
        public int AddUserAddress(UserAddress address)
        {
            // The flag is cleared before the insert so that the new row is left as the member's
            // only default; GetUserInfo joins on IsDefault = 1 and takes just one row.
            if (address.IsDefault)
            {
                DbHelper.Execute("UPDATE UserAddress SET IsDefault = 0 WHERE UserID = @p0", address.UserID);
            }
            address.UserAddressID = DbHelper.Insert("INSERT INTO UserAddress (UserID, AddressTitle, RealName, AreaID, Address, ZipCode, Telephone, Cellphone, Email, IsDefault) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)", address.UserID, address.AddressTitle, address.RealName, address.AreaID, address.Address,
                address.ZipCode, address.Telephone, address.Cellphone, address.Email, address.IsDefault);
            return address.UserAddressID;
        }

        /// <summary>
        /// UserID is part of the WHERE, so an address id belonging to another member updates
        /// nothing; the same object comes back whatever the row count.
        /// </summary>
        public UserAddress EditUserAddress(UserAddress address)
        {
            if (address.IsDefault)
            {
                DbHelper.Execute("UPDATE UserAddress SET IsDefault = 0 WHERE UserID = @p0", address.UserID);
            }
            DbHelper.Execute("UPDATE UserAddress SET AddressTitle = @p1, RealName = @p2, AreaID = @p3, Address = @p4, ZipCode = @p5, Telephone = @p6, Cellphone = @p7, "
                + "Email = @p8, IsDefault = @p9 WHERE UserAddressID = @p0 AND UserID = @p10", address.UserAddressID, address.AddressTitle, address.RealName, address.AreaID, address.Address,
                address.ZipCode, address.Telephone, address.Cellphone, address.Email, address.IsDefault, address.UserID);
            return address;
        }

        /// <summary>
        /// Returns the number of rows deleted, 1 or 0. MemberTicket.Current falls back to
        /// AnonymousUser, so the last condition keeps a request without a ticket from deleting rows
        /// stored under the anonymous id.
        /// </summary>
        public int DeleteUserAddress(int userAddressID)
        {
            // Only an address of the signed-in member.
            return DbHelper.Execute("DELETE FROM UserAddress WHERE UserAddressID = @p0 AND UserID = @p1 AND UserID <> @p2", userAddressID,
                MemberTicket.Current.UserID, MemberTicket.AnonymousUser.UserID);
        }

        public UserAddress GetAddress(int userAddressID)
        {
            return DbHelper.First<UserAddress>("SELECT UserAddressID, UserID, AddressTitle, RealName, AreaID, Address, ZipCode, Telephone, Cellphone, Email, IsDefault "
                + "FROM UserAddress WHERE UserAddressID = @p0", userAddressID);
        }

        public IList<UserAddress> GetAddressList(int userID)
        {
            // Ordered by id only, so the default address is not moved to the top as it is in
            // GetUserAddress.
            return DbHelper.List<UserAddress>("SELECT UserAddressID, UserID, AddressTitle, RealName, AreaID, Address, ZipCode, Telephone, Cellphone, Email, IsDefault "
                + "FROM UserAddress WHERE UserID = @p0 ORDER BY UserAddressID", userID);
        }

        /// <summary>
        /// Each LEFT JOIN climbs one level: for a district whose parent is a city whose parent is a
        /// province, AreaName is "province city district". CONCAT_WS skips NULLs, so a missing
        /// level simply drops out, and IsDefault DESC puts the row with 1 first.
        /// </summary>
        public DataTable GetUserAddress(int userID)
        {
            // The member's addresses, the default first; AreaName = province, city and district of the address's area.
            return DbHelper.GetTable("SELECT a.UserAddressID, a.UserID, a.AddressTitle, a.RealName, a.AreaID, a.Address, a.ZipCode, a.Telephone, a.Cellphone, a.Email, a.IsDefault, "
                + "CONCAT_WS(' ', p.AreaName, c.AreaName, d.AreaName) AS AreaName FROM UserAddress a LEFT JOIN Areas d ON d.AreaID = a.AreaID "
                + "LEFT JOIN Areas c ON c.AreaID = d.ParentID LEFT JOIN Areas p ON p.AreaID = c.ParentID WHERE a.UserID = @p0 ORDER BY a.IsDefault DESC, a.UserAddressID", userID);
        }

        public IList<Areas> GetAreasList(int userAddressID)
        {
            // The area of the address and the areas above it, up to its province.
            List<Areas> list = new List<Areas>();
            UserAddress address = GetAddress(userAddressID);
            // Returns an empty list when the address or its area row is missing.
            Areas area = address == null ? null : DbHelper.First<Areas>("SELECT AreaID, AreaName, AreaLevel, ParentID FROM Areas WHERE AreaID = @p0", address.AreaID);
            while (area != null)
            {
                list.Add(area);
                // For an area chain district → city → province, where the province has ParentID 0,
                // the list is [district, city, province]. The walk stops at ParentID 0 or at a
                // parent id with no row.
                area = area.ParentID == 0 ? null : DbHelper.First<Areas>("SELECT AreaID, AreaName, AreaLevel, ParentID FROM Areas WHERE AreaID = @p0", area.ParentID);
            }
            return list;
        }

        public int GetAreaWareHouseID(string province)
        {
            // The warehouse serving the province of that name (0 when there is none).
            return Convert.ToInt32(DbHelper.Scalar("SELECT WareHouse FROM Areas WHERE AreaLevel = 1 AND AreaName = @p0", province) ?? 0);
        }
    }
}
