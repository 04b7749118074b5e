using System;

namespace Dalravik.DB.Service
{
    public class OrderService
    {
        public static bool ValidPromotionActionProduct(int productID, int promotionActionID)
        {
            throw new NotImplementedException();
        }
    }
}
