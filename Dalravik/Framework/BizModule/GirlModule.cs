using System;
using System.Collections.Generic;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class GirlModule : BizModule
    {
        public Girl GetGirl(int beautyID)
        {
            throw new NotImplementedException();
        }

        public IList<Girl> GetGirlListOrderID(int count)
        {
            throw new NotImplementedException();
        }

        public IList<Girl> GetGirlListVoteNum(int top)
        {
            throw new NotImplementedException();
        }

        public IList<Girl> GetGirlListVoteNumSkip(int skip)
        {
            throw new NotImplementedException();
        }

        public IList<Girl> GetWeekList(DateTime startTime, DateTime endTime)
        {
            throw new NotImplementedException();
        }

        public void InsertVote(int beautyID, int userID, string userHostAddress)
        {
            throw new NotImplementedException();
        }
    }
}
