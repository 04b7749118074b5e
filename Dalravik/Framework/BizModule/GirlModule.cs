/*
 * Reads contestants with their vote counts and records members' votes. GirlSelect and
 * GroupByVoteNum are concatenated into the queries, so the lists share the same three columns.
 * VoteNum is counted from the GirlVote rows at query time rather than stored.
 */
using System;
using System.Collections.Generic;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 寻找最会省钱的网购美女: 参赛者与会员的投票 (VoteNum = 票数)
    /// </summary>
    public class GirlModule : BizModule
    {
        /// <summary>
        /// The LEFT JOIN together with COUNT(GirlVote.VoteID) gives a contestant without votes a
        /// VoteNum of 0 instead of dropping that contestant.
        /// </summary>
        private const string GirlSelect = "SELECT Girl.BeautyID, Girl.UserName, COUNT(GirlVote.VoteID) AS VoteNum FROM Girl LEFT JOIN GirlVote ON GirlVote.BeautyID = Girl.BeautyID ";

        /// <summary>
        /// BeautyID breaks ties between equal vote counts, so the ranking comes back in the same
        /// order on every call.
        /// </summary>
        private const string GroupByVoteNum = "GROUP BY Girl.BeautyID, Girl.UserName ORDER BY VoteNum DESC, Girl.BeautyID ";

        public Girl GetGirl(int beautyID)
        {
            // Grouping on the one contestant collapses that contestant's vote rows into a single
            // count.
            return DbHelper.First<Girl>(GirlSelect + "WHERE Girl.BeautyID = @p0 GROUP BY Girl.BeautyID, Girl.UserName", beautyID);
        }

        /// <summary>
        /// 最新报名的若干位
        /// </summary>
        public IList<Girl> GetGirlListOrderID(int count)
        {
            return DbHelper.List<Girl>(GirlSelect + "GROUP BY Girl.BeautyID, Girl.UserName ORDER BY Girl.BeautyID DESC LIMIT @p0", count);
        }

        /// <summary>
        /// 票数最多的前 top 位
        /// </summary>
        public IList<Girl> GetGirlListVoteNum(int top)
        {
            return DbHelper.List<Girl>(GirlSelect + GroupByVoteNum + "LIMIT @p0", top);
        }

        /// <summary>
        /// 按票数排在前 skip 位之后的全部
        /// </summary>
        public IList<Girl> GetGirlListVoteNumSkip(int skip)
        {
            // The second LIMIT value is the largest unsigned 64-bit integer, which makes MySQL
            // return every row after the first skip rows.
            return DbHelper.List<Girl>(GirlSelect + GroupByVoteNum + "LIMIT @p0, 18446744073709551615", skip);
        }

        /// <summary>
        /// 在 startTime 到 endTime 之间得票的参赛者, 按这段时间的票数排
        /// </summary>
        public IList<Girl> GetWeekList(DateTime startTime, DateTime endTime)
        {
            // The inner join and the date filter count only the votes inside the range, so
            // contestants without votes in it are left out. BETWEEN includes both ends.
            return DbHelper.List<Girl>(
                "SELECT Girl.BeautyID, Girl.UserName, COUNT(*) AS VoteNum FROM Girl JOIN GirlVote ON GirlVote.BeautyID = Girl.BeautyID "
                + "WHERE GirlVote.VoteDate BETWEEN @p0 AND @p1 " + GroupByVoteNum, startTime, endTime);
        }

        /// <summary>
        /// 会员为参赛者投一票 (匿名用户不能投票)
        /// </summary>
        public void InsertVote(int beautyID, int userID, string userHostAddress)
        {
            if (userID == MemberTicket.AnonymousUser.UserID)
            {
                throw new BeanException("请先登录再投票");
            }
            // The insert reads from Girl, so no row is written when beautyID names no contestant.
            DbHelper.Execute(
                "INSERT INTO GirlVote (BeautyID, UserID, UserIP, VoteDate) SELECT BeautyID, @p1, @p2, NOW() FROM Girl WHERE BeautyID = @p0",
                beautyID, userID, userHostAddress);
        }
    }
}
