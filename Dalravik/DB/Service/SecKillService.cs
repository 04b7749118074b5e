using System;
using System.Data;

namespace Dalravik.DB.Service
{
    public class SecKillService
    {
        public static DataTable GetSecKillByProductId(int productID, int secKillID)
        {
            throw new NotImplementedException();
        }
    }
}
