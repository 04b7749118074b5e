/*
 * Renders the home page as an anonymous shopper and checks seeded catalogue, brand and news text,
 * the focus-slide data and its player script. It also checks that user-written text is escaped. A
 * comment whose title holds markup is inserted before the first fetch. An ad whose title holds
 * quotes and a closing script tag is inserted, the page is fetched again, and the ad row is
 * deleted before the assertions.
 */
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The home page as a shopper opens it.</summary>
    public class HomePageTests
    {
        [Fact]
        public void HomePageShowsCatalogueBrandsNewsFocusAdAndEncodedComments()
        {
            using (Site site = new Site())
            {
                // The title's tags must come back entity-encoded after the commenter's name rather
                // than as live markup.
                DbHelper.Execute("INSERT INTO ProductComment (ProductID, UserName, CommentTitle, CommentDate) VALUES (107, '小张', '<b>一般</b>', NOW())");
                string html = site.Get("/");

                Assert.Contains("休闲零食", html);
                Assert.Contains("伊利纯牛奶", html);
                Assert.Contains("金龙鱼", html);
                Assert.Contains("手机充值业务正式上线", html);

                Assert.Contains("[\"/Images/blank.gif\",\"清洁用品 第二件半价\",\"/Product/Channel.aspx?cID=2\"]", html);
                Assert.Contains("<script type=\"text/javascript\" src=\"/Scripts/imgplayer.js\"></script>", html);
                Assert.Contains("#focusViwer31", site.Get("Scripts/imgplayer.js"));

                Assert.Contains("小张：&lt;b&gt;一般&lt;/b&gt;", html);

                // an ad's quotes and tags stay text in the slides' script and in the first slide
                int ad = DbHelper.Insert("INSERT INTO RecommendImages (PageID, CategoryID, Type, RankRate, ImgTitle, ImgURL, LinkURL, ShowDate) "
                    + "VALUES (1, 0, 1, 9, '“特价”\"周\" </script>', '/Images/blank.gif', '/Product/Channel.aspx?cID=1&a=\"b\"', NOW() - INTERVAL 1 HOUR)");
                html = site.Get("/");
                // The row is removed before the asserts, so a failing assertion cannot leave the
                // ad on the home page for other tests.
                DbHelper.Execute("DELETE FROM RecommendImages WHERE ImgID = @p0", ad);
                Assert.Contains("[\"/Images/blank.gif\",\"“特价”\\\"周\\\" \\u003c/script\\u003e\",\"/Product/Channel.aspx?cID=1&a=\\\"b\\\"\"]", html);
                Assert.Contains("<a href=\"/Product/Channel.aspx?cID=1&amp;a=&quot;b&quot;\"><img alt=\"“特价”&quot;周&quot; &lt;/script>\"", html);
            }
        }
    }
}
