using System;
using System.Data;
using Dalravik.DB.Entity;

namespace Dalravik.DB.Service
{
    public class ProductService
    {
        public ProductListItem GetProduct(int productID)
        {
            throw new NotImplementedException();
        }

        public static DataTable GetProductGift(int giftID)
        {
            throw new NotImplementedException();
        }
    }
}
