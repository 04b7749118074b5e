using System;
using System.Collections.Generic;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class GroupPurchaseModule : BizModule
    {
        public GroupPurchase GetUsableGpasInfo(int gpasId)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, int> GetProductQuantity(int gpasId)
        {
            throw new NotImplementedException();
        }

        public bool ValidGpasCode(int gpasId, string code)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, int> ValidGpasCode(string code)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, int> GetPromotionProduct(string promotionCode)
        {
            throw new NotImplementedException();
        }

        public int CheckGroupCode(string promotionCode)
        {
            throw new NotImplementedException();
        }

        public void UpdateCodeUse(Dictionary<string, int> promotionCodes, int orderID)
        {
            throw new NotImplementedException();
        }

        public IList<int> GetGroupProductID(int orderID)
        {
            throw new NotImplementedException();
        }
    }
}
