using System;
using System.Data;

namespace Dalravik.Framework.BizModule
{
    public class FavoritesModule : BizModule
    {
        public int AddFavorites(int userID, int productID)
        {
            throw new NotImplementedException();
        }

        public int DelFavorites(int userID, int productID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCommentList(int userID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserFavoritesList(int userID, int top)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserFavoritesList(int userID, int pageIndex, int pageSize, out int total)
        {
            throw new NotImplementedException();
        }
    }
}
