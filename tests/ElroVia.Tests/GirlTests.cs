/*
 * Exercises the entrant contest pages and the vote service against seeded entrants and votes. Page
 * tests fetch rendered HTML through a Site and check text, and they check ranking by the order in
 * which names appear. Data tests call GirlModule directly and read or write the GirlVote and Girl
 * tables through DbHelper. NewEntrant and AddVote let a test create a uniquely named entrant and
 * give her votes on chosen dates, so ranking and week-window rules can be traced exactly. All
 * tests share one database, so a test that gives a new entrant enough votes to move up the overall
 * ranking removes her afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Dalravik.DB.Access;
using Dalravik.Framework.BizModule;
using ElroVia.girl;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The girl contest pages and voting.</summary>
    public class GirlTests
    {
        /// <summary>A new entrant (no votes) with a unique name; returns her BeautyID.</summary>
        private static int NewEntrant(out string name)
        {
            // A random eight-hex-digit suffix makes each entrant's name unique, so Contains and
            // IndexOf checks on a rendered page find only her and not a seeded entrant or one from
            // another run.
            name = "参赛" + Guid.NewGuid().ToString("N").Substring(0, 8);
            return DbHelper.Insert("INSERT INTO Girl (UserName) VALUES (@p0)", name);
        }

        /// <summary>
        /// Every vote comes from the same member id and IP, and only its date varies, so a test can
        /// place votes exactly on either side of a week boundary.
        /// </summary>
        private static void AddVote(int beautyID, DateTime date)
        {
            DbHelper.Execute("INSERT INTO GirlVote (BeautyID, UserID, UserIP, VoteDate) VALUES (@p0, 10001, '127.0.0.1', @p1)", beautyID, date);
        }

        /// <summary>
        /// Counts the rows in the table itself rather than asking the module for VoteNum, so a
        /// refused vote shows up as a count of 0 even when no entrant row exists.
        /// </summary>
        private static int VoteCount(int beautyID)
        {
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM GirlVote WHERE BeautyID = @p0", beautyID));
        }

        [Fact]
        public void IndexShowsEntrantsAndRunningGroupBuys()
        {
            using (Site site = new Site())
            {
                string html = site.Get("Girl/index.aspx");

                Assert.Contains("优选寻找最会省钱的网购美女", html);
                // The entrant's link carries her BeautyID in the query, which is the key
                // UserIndex.aspx reads to find her.
                Assert.Contains("<a href=\"/Girl/UserIndex.aspx?beautyID=1\">林小雨</a>", html);
                Assert.Contains("孙悦", html);
                Assert.Contains("/GroupBuy/TuanGou.aspx?GroupID=1\">伊利纯牛奶整箱团购 限时抢</a>", html);
                Assert.Contains("topShopCart", html);
            }
        }

        [Fact]
        public void ListRanksEveryEntrantByVotesWithTheSideColumn()
        {
            using (Site site = new Site())
            {
                string html = site.Get("Girl/List.aspx");

                // Position in the HTML stands for rank: each name must appear before the next
                // lower-ranked one, and the 4th-place marker must fall after the top three and
                // before the fourth entrant.
                Assert.True(html.IndexOf("林小雨") < html.IndexOf("王佳佳") && html.IndexOf("王佳佳") < html.IndexOf("陈思思"));
                Assert.True(html.IndexOf("陈思思") < html.IndexOf("第4名") && html.IndexOf("第4名") < html.IndexOf("赵晓敏"));
                Assert.Contains("孙悦", html);
                Assert.Contains("活动规则", html);
            }
        }

        [Fact]
        public void WeekListRanksOnlyThisWeeksVotes()
        {
            using (Site site = new Site())
            {
                string html = site.Get("Girl/WeekList.aspx");

                // The week ranking differs from the overall one, and an entrant with no votes in
                // the current week is expected to be missing from the page entirely.
                Assert.True(html.IndexOf("王佳佳") < html.IndexOf("赵晓敏") && html.IndexOf("赵晓敏") < html.IndexOf("林小雨"));
                Assert.DoesNotContain("陈思思", html);
                Assert.Contains("活动规则", html);
            }
        }

        [Fact]
        public void UserIndexShowsTheEntrantAndHerShareText()
        {
            using (Site site = new Site())
            {
                string html = site.Get("Girl/UserIndex.aspx?beautyID=2");

                Assert.Contains("我是王佳佳,请投我一票!", html);
                Assert.Contains("我的朋友王佳佳正在参加", html);
                Assert.Contains("data-beauty-id=\"2\"", html);
                Assert.Contains("/Scripts/girl.js", html);
            }
        }

        [Fact]
        public void UnknownOrMissingEntrantGoesToTheIndex()
        {
            using (Site site = new Site())
            {
                // Both a BeautyID with no row and no BeautyID at all must give a 302 back to the
                // index rather than an empty entrant page.
                foreach (string path in new[] { "Girl/UserIndex.aspx?beautyID=999999", "Girl/UserIndex.aspx" })
                {
                    HttpResponseMessage response = site.Send(HttpMethod.Get, path);

                    Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                    // Only the end of Location is compared, so the assertion holds whether the
                    // redirect is absolute or relative.
                    Assert.EndsWith("/Girl/index.aspx", response.Headers.Location.ToString());
                }
            }
        }

        [Fact]
        public void ApplicationPageTellsHowToEnter()
        {
            using (Site site = new Site())
            {
                string html = site.Get("Girl/Application.aspx");

                Assert.Contains("报名火爆进行中", html);
                Assert.Contains("我要报名", html);
            }
        }

        [Fact]
        public void MemberVoteChangesCountsAndRankings()
        {
            string name;
            int beautyID = NewEntrant(out name);
            string rivalName;
            int rivalID = NewEntrant(out rivalName);
            // The rival's single vote is 30 days old. It ranks her above the new entrant overall,
            // but it falls outside this week's window. After two fresh votes the overall order
            // flips, and only the new entrant appears on the week list.
            AddVote(rivalID, DateTime.Now.AddDays(-30));
            using (Site site = new Site())
            {
                Assert.DoesNotContain(name, site.Get("Girl/WeekList.aspx"));
                string list = site.Get("Girl/List.aspx");
                Assert.True(list.IndexOf(rivalName) < list.IndexOf(name));

                // Voting needs a signed-in member, and both calls count, so the entrant's page
                // then shows 2.
                site.SignInNewMember();
                site.Call("GirlWebService", "UserVote", new { beautyID = beautyID });
                site.Call("GirlWebService", "UserVote", new { beautyID = beautyID });

                Assert.Contains("<span id=\"voteNum\" class=\"votenum\">2</span>", site.Get("Girl/UserIndex.aspx?beautyID=" + beautyID));
                list = site.Get("Girl/List.aspx");
                Assert.True(list.IndexOf(name) < list.IndexOf(rivalName));
                string week = site.Get("Girl/WeekList.aspx");
                Assert.Contains(name, week);
                Assert.DoesNotContain(rivalName, week);
            }
        }

        [Fact]
        public void AnonymousVisitorCannotVote()
        {
            string name;
            int beautyID = NewEntrant(out name);
            using (Site site = new Site())
            {
                // Without sign-in the service throws with the login prompt as its message, and no
                // vote row is written.
                WebServiceException error = Assert.Throws<WebServiceException>(() => site.Call("GirlWebService", "UserVote", new { beautyID = beautyID }));

                Assert.Equal("请先登录再投票", error.Message);
                Assert.Equal(0, VoteCount(beautyID));
            }
        }

        [Fact]
        public void VoteForAnUnknownEntrantIsNotRecorded()
        {
            // Goes straight to the module with a BeautyID that has no entrant. No vote row for
            // that id may appear.
            BizModule.CreateModule<GirlModule>().InsertVote(999999, 10001, "127.0.0.1");

            Assert.Equal(0, VoteCount(999999));
        }

        [Fact]
        public void LogOutExpiresTheGirlVoteCookie()
        {
            using (Site site = new Site())
            {
                // A GirlVote cookie is placed in the jar for the site's URL. Logging out must
                // expire it, so the jar no longer returns it.
                site.Cookies.Add(new Uri(Site.Url), new Cookie("GirlVote", "1|2"));

                HttpResponseMessage response = site.Send(HttpMethod.Get, "LogOut.ashx");

                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Null(site.Cookies.GetCookies(new Uri(Site.Url))["GirlVote"]);
            }
        }

        [Fact]
        public void WeekListCountsVotesFromMondayToSundayEndOnly()
        {
            string name;
            int beautyID = NewEntrant(out name);
            DateTime monday = WeekList.GetMondayDate(), sunday = WeekList.GetSundayDate();
            // Four votes straddle the window. The votes one second before Monday and one second
            // after Sunday's end fall outside it, and the two votes on the bounds fall inside. The
            // week count is therefore 2 and the overall count 4, which shows that both bounds are
            // inclusive.
            AddVote(beautyID, monday.AddSeconds(-1));
            AddVote(beautyID, monday);
            AddVote(beautyID, sunday);
            AddVote(beautyID, sunday.AddSeconds(1));
            try
            {
                GirlModule module = BizModule.CreateModule<GirlModule>();

                Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
                // Sunday's bound is exactly one second before the following Monday. With Monday at
                // T, the window runs from T to T plus 6 days 23:59:59.
                Assert.Equal(monday.AddDays(7).AddSeconds(-1), sunday);
                Assert.Equal(2, module.GetWeekList(monday, sunday).Single(g => g.BeautyID == beautyID).VoteNum);
                Assert.Equal(4, module.GetGirl(beautyID).VoteNum);
            }
            finally
            {
                // four votes would lift her into the overall top three the page tests read
                DbHelper.Execute("DELETE FROM Girl WHERE BeautyID = @p0", beautyID);
            }
        }

        [Fact]
        public void TopAndSkipListsSplitAllEntrantsByVotes()
        {
            GirlModule module = BizModule.CreateModule<GirlModule>();

            // The top list is limited to three, and the skip list starts after those same three,
            // so the two lists are meant to join without a gap.
            IList<Dalravik.DB.Entity.Girl> top = module.GetGirlListVoteNum(3);
            IList<Dalravik.DB.Entity.Girl> rest = module.GetGirlListVoteNumSkip(3);
            IList<int> votes = top.Concat(rest).Select(g => g.VoteNum).ToList();

            Assert.Equal(3, top.Count);
            // The number of distinct BeautyIDs across both lists must equal the table's row count,
            // so no entrant is left out between them.
            Assert.Equal(Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM Girl")), top.Concat(rest).Select(g => g.BeautyID).Distinct().Count());
            // Comparing the joined sequence with its descending sort also checks the order across
            // the seam, where the fourth entrant must have no more votes than the third.
            Assert.Equal(votes.OrderByDescending(v => v), votes);
        }
    }
}
