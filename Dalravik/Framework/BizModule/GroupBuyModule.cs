using System;
using System.Collections.Generic;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class GroupBuyModule : BizModule
    {
        public GroupBuy GetGroupBuy(int groupID, int area)
        {
            throw new NotImplementedException();
        }

        public IList<GroupBuy> GetGroupBuyList()
        {
            throw new NotImplementedException();
        }

        public IList<GroupBuy> GetGroupBuyList(int groupID, int area)
        {
            throw new NotImplementedException();
        }

        public int GetIsGroupBuy(int productID)
        {
            throw new NotImplementedException();
        }

        public int GetTotalBuyNum(int groupID)
        {
            throw new NotImplementedException();
        }

        public void InsertGroupBuyOrder(int orderID)
        {
            throw new NotImplementedException();
        }
    }
}
