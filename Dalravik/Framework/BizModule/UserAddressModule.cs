using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class UserAddressModule : BizModule
    {
        public int AddUserAddress(UserAddress address)
        {
            throw new NotImplementedException();
        }

        public UserAddress EditUserAddress(UserAddress address)
        {
            throw new NotImplementedException();
        }

        public int DeleteUserAddress(int userAddressID)
        {
            throw new NotImplementedException();
        }

        public UserAddress GetAddress(int userAddressID)
        {
            throw new NotImplementedException();
        }

        public IList<UserAddress> GetAddressList(int userID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserAddress(int userID)
        {
            throw new NotImplementedException();
        }

        public IList<Areas> GetAreasList(int userAddressID)
        {
            throw new NotImplementedException();
        }

        public int GetAreaWareHouseID(string province)
        {
            throw new NotImplementedException();
        }
    }
}
