using System;

namespace Dalravik.DB.Service
{
    public class OrderSecKill
    {
        public static int CountSecKillOrder(int productID, int secKillID)
        {
            throw new NotImplementedException();
        }

        public static bool CoutUserSecKill(int secKillID, int userID)
        {
            throw new NotImplementedException();
        }

        public static void InsertNewRecord(int secKillID, int orderID, int userID)
        {
            throw new NotImplementedException();
        }
    }
}
