/*
 * Drives the running site through Site, whose cookie jar carries state between the requests of one
 * test, and checks the results in redirect targets, decoded cookies and database rows read through
 * DbHelper. The CPS tests hit a partner landing page first, which writes the CPSinfo cookie; then
 * they sign a member in and call MemberWebService.WriteCPSUser, which turns that cookie into
 * CPSUser, coupon and mail rows. The Alipay tests build a signed return query with Site.AlipaySign
 * and wrap the visit in AlipayVerification, whose Queries are compared with the expected notify_id
 * checks. The xUnit collection attribute keeps this class from running in parallel with other
 * classes in the same collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>CPS partners, referral cookies, the ad entrance and the Alipay joint login.</summary>
    [Collection("Alipay verification on port + 3000")]
    public class CPSTests
    {
        /// <summary>The Alipay merchant settings of src/Web.config.</summary>
        private const string AlipayPartner = "YOUR_PARTNER_ID", AlipayKey = "YOUR_SECURITY_KEY";

        /// <summary>GETs a landing page; its redirect target.</summary>
        private static string Land(Site site, string path)
        {
            // The 302 is asserted, so Site's client must not follow redirects; OriginalString
            // keeps a relative target such as "/Default.aspx" as the server wrote it instead of
            // resolving it against Site.Url.
            HttpResponseMessage response = site.Send(HttpMethod.Get, path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.OriginalString;
        }

        private static string Cookie(Site site, string name)
        {
            // Cookies are read back for Site.Url and URL-decoded, so "PartnerID%3D550001..."
            // compares as "PartnerID=550001..."; null means the site never wrote the cookie, which
            // the theory below checks for.
            Cookie cookie = site.Cookies.GetCookies(new Uri(Site.Url))[name];
            return cookie == null ? null : HttpUtility.UrlDecode(cookie.Value);
        }

        /// <summary>The first row's values joined by "|".</summary>
        private static string Row(string sql, params object[] args)
        {
            // string.Join calls ToString on each column, so a DBNull column becomes an empty part,
            // e.g. "550001||2" for a null SourceUserID.
            return string.Join("|", DbHelper.GetRow(sql, args).ItemArray);
        }

        /// <summary>The browser back from Alipay's quick login of the Alipay user with the fields ("name=value"), signed with key.</summary>
        private static HttpResponseMessage BackFromAlipay(Site site, string aliUser, string notifyID, string key, params string[] more)
        {
            // Each field splits at its first '=', so a value may hold more '=' signs; a name given
            // again in more replaces the default, because the dictionary is assigned by name.
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string field in new[] { "is_success=T", "notify_id=" + notifyID, "user_id=" + aliUser, "real_name=张三",
                "email=" + aliUser + "@example.com", "mobile=13900000000", "token=t" + notifyID }.Concat(more))
            {
                fields[field.Substring(0, field.IndexOf('='))] = field.Substring(field.IndexOf('=') + 1);
            }
            // The sign is computed over the unescaped values and appended after them, together
            // with sign_type, outside the fields, so it never signs itself; a key other than
            // AlipayKey yields a sign the site must reject.
            string query = string.Join("&", fields.Select(field => field.Key + "=" + Uri.EscapeDataString(field.Value)));
            return site.Send(HttpMethod.Get, "Jointlogin/Alipay/AliReturn.aspx?" + query + "&sign=" + Site.AlipaySign(fields, key) + "&sign_type=MD5");
        }

        [Fact]
        public void AVisitorThroughAPartnerRegistersWithTheVideoCodeAndHisOrderIsCredited()
        {
            using (Site site = new Site())
            {
                // The url value is not encoded, so id and num reach the landing page as separate
                // query parameters; the expected target still carries them.
                string landing = "CPS/CPSCommon.aspx?recom_partner=550001&puserID=u7&url=/Product/ShoppingCart.aspx?set=add&id=103&num=2";
                Assert.Equal("/Product/ShoppingCart.aspx?set=add&id=103&num=2", Land(site, landing));
                // StartsWith, because further fields follow "Type=2&"; SourceURL is the full
                // landing URL, with Site.Url in front.
                Assert.StartsWith("PartnerID=550001&SourceUserID=u7&SourceIP=127.0.0.1&SourceURL=" + Site.Url + landing + "&Type=2&", Cookie(site, "CPSinfo"));
                // Item 103 goes into the cart twice before sign-in; CreateOrder below names no
                // products.
                site.Send(HttpMethod.Get, "Product/ShoppingCart.aspx?set=add&id=103&num=2");
                int userID = site.SignInNewMember();
                // No arguments are passed: the partner data can only come from the CPSinfo cookie
                // of this session.
                site.Call("MemberWebService", "WriteCPSUser", new { });

                Assert.Equal("550001|u7|" + Site.Url + landing + "|2", Row("SELECT IntroducerID, SourceUserID, SourceURL, Type FROM CPSUser WHERE UserID = @p0", userID));
                // The "&" after the id in the LIKE pattern keeps user 4 from matching the mail of
                // user 42 ("UserID=4&%" fails on "UserID=42&...").
                string keyData = (string)DbHelper.Scalar("SELECT KeyData FROM MailQueue WHERE MailGroupID = '1000' AND KeyData LIKE @p0", "UserID=" + userID + "&%");
                // The code is cut from the end of KeyData, which also pins the amount at 20.00 and
                // the date part at 30; a mismatch leaves code empty and the lookup below fails.
                string code = Regex.Match(keyData, "&Amount=20.00&Code=(CPS\\w+)&Date=30$").Groups[1].Value;
                Assert.Equal("视频注册优惠券|20.00|100.00|1", Row("SELECT PromotionTitle, PromotionAmount, OrderAmount, UsedLimit FROM PromotionCode WHERE CodeValue = @p0", code));

                // CreateAddress answers HTML, so the new address id is read from its
                // data-address-id attribute.
                string view = (string)site.Call("OrderWebService", "CreateAddress", new { title = "家", realName = "张三", areaID = 30101, address = "中山路1号",
                    telephone = "", cellphone = "13800000000", zipCode = "100000", email = "" });
                int orderID = (int)site.Call("OrderWebService", "CreateOrder", new { paymentType = 11, userAddress = int.Parse(Regex.Match(view, "data-address-id=\"(\\d+)\"").Groups[1].Value),
                    deliverID = 2, requestTime = "任何时间", requestContent = "", useBalance = 0, code = "", useInvoice = false, invoiceType = 2, invoiceTitle = "" });
                // The order carries the partner and the partner's user id from the landing visit,
                // which proves the sale is credited to partner 550001.
                Assert.Equal("550001|u7", Row("SELECT PartnerID, PUserID FROM CPSOrders WHERE OrderID = @p0", orderID));
            }
        }

        [Theory]
        [InlineData("CPS/_1fanli.aspx?channelId=51fanli&url={site}Default.aspx", "{site}Default.aspx", "PartnerID=510001&SourceUserID=6&")]
        [InlineData("CPS/_1fanli.aspx?channelId=510001&u_id=9&url=/Product/ShoppingCart.aspx?set=add&id=103", "/Product/ShoppingCart.aspx?set=add&id=103", "PartnerID=510001&SourceUserID=9&")]
        [InlineData("CPS/_1fanli.aspx?channelId=510001&u_id=9&url=http://evil.example/", "/", "PartnerID=510001&SourceUserID=9&")]
        [InlineData("CPS/emar.aspx?src=emar&wi=w9&cid=c1&url=%2FDefault.aspx", "/Default.aspx", "PartnerID=500001&SourceUserID=&")]
        [InlineData("CPS/linktech.aspx?a_id=a&m_id=m&c_id=c&l_id=l&l_type1=t&rd=0&url=%2FDefault.aspx", "/Default.aspx", "PartnerID=521807&SourceUserID=0&")]
        [InlineData("CPS/tuan800.aspx?recom_partner=540001", "http://www.shop.example/GroupBuy/tuangou.aspx", "PartnerID=540001&SourceUserID=0&")]
        [InlineData("CPS/Edm.aspx?eid=560001&sno=s1&rurl=/Default.aspx", "/Default.aspx", "PartnerID=560001&SourceUserID=s1&")]
        [InlineData("CPS/Edm.aspx?eid=560001&sno=s1&rurl=http://evil.example/", "http://www.dalravik.com", "PartnerID=560001&SourceUserID=s1&")]
        [InlineData("CPS/CPSCommon.aspx?recom_partner=550001&url=http://evil.example/", "/", "PartnerID=550001&SourceUserID=0&")]
        [InlineData("CPS/emar.aspx?src=emar&url=http%3A%2F%2Fevil.example%2F", "/", "PartnerID=500001&SourceUserID=&")]
        [InlineData("CPS/linktech.aspx?a_id=a&m_id=m&c_id=c&l_id=l&l_type1=t&rd=0&url=http%3A%2F%2Fevil.example%2F", "/", "PartnerID=521807&SourceUserID=0&")]
        [InlineData("CPS/CPSCommon.aspx?recom_partner=999999&url=/Default.aspx", "/Default.aspx", null)]
        [InlineData("CPS/emar.aspx?src=nobody", "/", null)]
        public void EachLandingPageWritesItsPartnersCookieAndRedirects(string path, string target, string cookie)
        {
            // Each case gives the landing path, the expected redirect and the expected CPSinfo
            // prefix, or null for no cookie. {site} stands for Site.Url in both path and target.
            // Off-site targets fall back to "/", or to the fixed home address for Edm; an unknown
            // partner (999999) or source (nobody) still redirects but writes nothing.
            using (Site site = new Site())
            {
                Assert.Equal(target.Replace("{site}", Site.Url), Land(site, path.Replace("{site}", Site.Url)));
                string value = Cookie(site, "CPSinfo");
                // The cookie value is the failure message, so a wrong prefix shows the whole
                // cookie.
                Assert.True(cookie == null ? value == null : value.StartsWith(cookie), value);
                // Only the emar case with wi=w9 and cid=c1 carries these two trailing fields.
                if (path.Contains("wi=w9"))
                {
                    Assert.EndsWith("&Subordinate=w9&Activity=c1", value);
                }
                if (path.Contains("linktech"))
                {
                    // The linktech ids a, c, l and the l_type1 value t are joined by "|" with a
                    // trailing "|".
                    Assert.EndsWith("&Ex3=a|c|l|t|", value);
                }
            }
        }

        [Fact]
        public void TheAdEntranceRecordsTheVisitAndItsPromotionAndSendsOnlyToThisSite()
        {
            // A fresh 8-character code per run keeps the AdvertRecord count below to this test's
            // rows, as the table keeps rows of earlier runs.
            string code = "ad" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Site site = new Site())
            {
                string landing = "Market/AdEntrance.aspx?from=" + code + "&actionm=M1&rurl=/Product/ShoppingCart.aspx";
                Assert.Equal("/Product/ShoppingCart.aspx", Land(site, landing));
                Assert.Equal("M1", Cookie(site, "PromotionAction"));
                Assert.StartsWith("PartnerID=666888&SourceUserID=" + code + "&", Cookie(site, "CPSinfo"));
                // The visit is stored with the full landing URL and the client IP.
                Assert.Equal(Site.Url + landing + "|127.0.0.1", Row("SELECT FromUrl, VisitIP FROM AdvertRecord WHERE AdvertCode = @p0", code));

                // Both an off-site rurl and a bare entrance go to the fixed home address instead.
                Assert.Equal("http://www.dalravik.com", Land(site, "Market/AdEntrance.aspx?from=" + code + "&rurl=http://evil.example/"));
                Assert.Equal("http://www.dalravik.com", Land(site, "Market/AdEntrance.aspx"));
                // Two rows: the first landing and the off-site one, both with from=code; the bare
                // entrance has no code and isn't counted. COUNT(*) comes back as a long, hence 2L.
                Assert.Equal(2L, DbHelper.Scalar("SELECT COUNT(*) FROM AdvertRecord WHERE AdvertCode = @p0", code));
            }
        }

        [Fact]
        public void AnInvitedVisitorRegistersTheInviterGetsPointsAndTheNewMemberACouponMail()
        {
            int inviter;
            // The inviter gets its own Site, and so its own cookie jar, so its session can't leak
            // into the invited visitor's.
            using (Site site = new Site())
            {
                inviter = site.SignInNewMember();
            }
            using (Site site = new Site())
            {
                // The recom_user parameter on any page marks the visitor as invited by this
                // member.
                site.Get("Default.aspx?recom_user=" + inviter);
                int userID = site.SignInNewMember();
                string email = (string)DbHelper.Scalar("SELECT UserEmail FROM UserInfo WHERE UserID = @p0", userID);
                site.Call("MemberWebService", "WriteCPSUser", new { });

                // Type 1 marks a member referral, where the partner landings above give 2.
                Assert.Equal(inviter + "|1", Row("SELECT IntroducerID, Type FROM CPSUser WHERE UserID = @p0", userID));
                // The subquery needs exactly one score record for the inviter, which holds for a
                // member created in this test; 100 points with record type 3.
                Assert.Equal("100|3", Row("SELECT CurrSocer, (SELECT RecordType FROM UserScoreRecord WHERE UserID = @p0) FROM UserInfo WHERE UserID = @p0", inviter));
                // Mails are files in the site's mail folder, five levels above the test binaries;
                // the first one addressed to the new member is taken.
                string mail = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../.run/test/site/App_Data/mail"))
                    .Select(File.ReadAllText).First(text => text.Contains("To: " + email));
                // The body starts at the first blank line and is base64 of UTF-8 text.
                mail = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n", StringComparison.Ordinal))));
                string code = Regex.Match(mail, "10.00元的优惠券，优惠码：<strong>(CPS\\w+)</strong>，30天内").Groups[1].Value;
                Assert.Equal("好友推荐注册优惠券", DbHelper.Scalar("SELECT PromotionTitle FROM PromotionCode WHERE CodeValue = @p0", code));
                // Unlike the partner cases, nothing is queued in MailQueue for this member; the
                // coupon arrives in the mail above.
                Assert.Equal(0L, DbHelper.Scalar("SELECT COUNT(*) FROM MailQueue WHERE KeyData LIKE @p0", "UserID=" + userID + "&%"));
            }
        }

        [Fact]
        public void APartnerWithoutARegistrationCodeGivesTheNewMemberTheNormalOne()
        {
            using (Site site = new Site())
            {
                // tuan800 redirects to a fixed address, so the result of Land is ignored; only the
                // cookie matters here.
                Land(site, "CPS/tuan800.aspx?recom_partner=540001&puserID=t1");
                int userID = site.SignInNewMember();
                site.Call("MemberWebService", "WriteCPSUser", new { });

                Assert.Equal("540001|t1|2", Row("SELECT IntroducerID, SourceUserID, Type FROM CPSUser WHERE UserID = @p0", userID));
                // With no own registration code, the partner's new member gets a 5.00 coupon,
                // where partner 550001 gave 20.00.
                Assert.Matches("&Amount=5.00&Code=CPS\\w+&Date=30$", (string)DbHelper.Scalar("SELECT KeyData FROM MailQueue WHERE KeyData LIKE @p0", "UserID=" + userID + "&%"));
            }
        }

        [Fact]
        public void SkywareSignsItsKnownMemberInOnlyWithTheRightSignature()
        {
            // The partner sends uname without the "skyware_" prefix; the site maps it to the
            // member name with it.
            string uname = Guid.NewGuid().ToString("N").Substring(0, 8), name = "skyware_" + uname;
            Site.CreateMember(name, name);
            // HashPasswordForStoringInConfigFile gives uppercase hex, so the lowercase copy below
            // differs only in case.
            string time = "20240101120000", sign = FormsAuthentication.HashPasswordForStoringInConfigFile(uname + "|" + time + "|SIGN_SECRET_PLACEHOLDER", "MD5");
            using (Site site = new Site())
            {
                // The lowercase sign is refused, so the comparison is case-sensitive: the visitor
                // goes to "/" with neither a member nor a CPSinfo cookie.
                Assert.Equal("/", Land(site, "CPS/skyware.aspx?uname=" + uname + "&time=" + time + "&sign=" + sign.ToLower() + "&url=%2FDefault.aspx"));
                Assert.Null(Cookie(site, "DalravikMember"));
                Assert.Null(Cookie(site, "CPSinfo"));
            }
            using (Site site = new Site())
            {
                Assert.Equal("/Default.aspx", Land(site, "CPS/skyware.aspx?uname=" + uname + "&time=" + time + "&sign=" + sign + "&url=%2FDefault.aspx"));
                Assert.Equal(name, Cookie(site, "DalravikMember"));
                // Even with a right signature, an off-site url is replaced by "/".
                Assert.Equal("/", Land(site, "CPS/skyware.aspx?uname=" + uname + "&time=" + time + "&sign=" + sign + "&url=http%3A%2F%2Fevil.example%2F"));
                // CPSinfo is written only on the signed-in visits, with partner 530620 and the
                // bare uname as source user.
                Assert.StartsWith("PartnerID=530620&SourceUserID=" + uname + "&", Cookie(site, "CPSinfo"));
            }
        }

        [Fact]
        public void AlipayLoginSendsTheVisitorToAlipaysQuickLoginSigned()
        {
            using (Site site = new Site())
            {
                // The group drops the leading "/", because Land puts the path after Site.Url.
                string link = Regex.Match(site.Get("Login.aspx?ReturnUrl=%2FProduct%2FShoppingCart.aspx"), "id=\"alipayLogin\" href=\"/([^\"]*)\"").Groups[1].Value;
                string location = Land(site, link);
                // The redirect to the gateway is only inspected, never followed.
                Assert.StartsWith("https://mapi.alipay.com/gateway.do?", location);
                NameValueCollection query = HttpUtility.ParseQueryString(new Uri(location).Query);
                Assert.Equal("alipay.auth.authorize|user.auth.quick.login|" + AlipayPartner + "|utf-8|MD5",
                    string.Join("|", query["service"], query["target_service"], query["partner"], query["_input_charset"], query["sign_type"]));
                // The ReturnUrl is carried over with lowercase escapes (%2f), as
                // HttpUtility.UrlEncode writes them.
                Assert.EndsWith("/Jointlogin/Alipay/AliReturn.aspx?ReturnUrl=%2fProduct%2fShoppingCart.aspx", query["return_url"]);
                // The sign is recomputed from every parameter of the redirect with the merchant
                // key and must match.
                Assert.Equal(Site.AlipaySign(query.AllKeys.ToDictionary(name => name, name => query[name]), AlipayKey), query["sign"]);
            }
        }

        [Fact]
        public void AnAlipayUserComingBackIsRegisteredTheFirstTimeAndSignedInTheNext()
        {
            // "2088" and 12 digits from the clock give an Alipay user id per run, so the
            // registration below starts from no account.
            string aliUser = "2088" + (DateTime.Now.Ticks % 1000000000000L).ToString("D12"), email = aliUser + "_alipay@dalravik.com", name = "张三";
            int userID;
            // Both notify ids are to be answered as genuine during this block.
            using (AlipayVerification verification = new AlipayVerification("n1" + aliUser, "n2" + aliUser))
            {
                using (Site site = new Site())
                {
                    // Without target_url, the first return lands on the home address and registers
                    // the member under the derived email.
                    Assert.Equal("http://www.dalravik.com", BackFromAlipay(site, aliUser, "n1" + aliUser, AlipayKey).Headers.Location.OriginalString);
                    Assert.Equal(email, Cookie(site, "DalravikMember"));
                    userID = int.Parse(Cookie(site, "UserID"));
                    Assert.Equal(name + "|" + email + "|" + name + "|13900000000", Row("SELECT u.UserName, u.UserEmail, j.RealName, j.Mobile FROM JointUser j "
                        + "JOIN UserInfo u ON u.UserID = j.UserID WHERE j.Customer = 'Alipay' AND j.JointUserID = @p0 AND u.UserID = @p1", aliUser, userID));
                    Assert.Contains("欢迎您，" + name, site.Get("Customer/Default.aspx"));
                    // the password is no public value: not the address derived from the Alipay user id
                    Assert.Equal(false, site.Call("MemberWebService", "Signup", new { userName = email, password = email }));
                }
                using (Site site = new Site())
                {
                    // target_url decides the redirect of the second return.
                    Assert.Equal("/Product/ShoppingCart.aspx", BackFromAlipay(site, aliUser, "n2" + aliUser, AlipayKey,
                        "target_url=/Product/ShoppingCart.aspx").Headers.Location.OriginalString);
                    Assert.Equal(userID.ToString(), Cookie(site, "UserID"));
                    Assert.Contains("欢迎您，" + name, site.Get("Customer/Default.aspx"));
                    Assert.StartsWith("PartnerID=666888&SourceUserID=etao&", Cookie(site, "CPSinfo"));
                }
                // One JointUser row after two returns: the second return reuses the account made
                // by the first.
                Assert.Equal(1L, DbHelper.Scalar("SELECT COUNT(*) FROM JointUser WHERE JointUserID = @p0", aliUser));
                // Each return checks its notify_id exactly once, in visit order.
                Assert.Equal(new[] { "n1", "n2" }.Select(n => "?service=notify_verify&partner=" + AlipayPartner + "&notify_id=" + n + aliUser),
                    verification.Queries);
            }
        }

        [Fact]
        public void AnAlipayAnswerWronglySignedOrNotVerifiedSignsNobodyIn()
        {
            string aliUser = "2088" + (DateTime.Now.Ticks % 1000000000000L).ToString("D12");
            using (Site site = new Site())
            {
                // The notify_id is answered as genuine, so only the wrong key can cause the
                // rejection.
                using (new AlipayVerification("n1" + aliUser))
                {
                    // A rejected return shows a page (200) rather than redirecting.
                    Assert.Equal(HttpStatusCode.OK, BackFromAlipay(site, aliUser, "n1" + aliUser, "another key").StatusCode);
                }
                // nothing answers the verification now: not verified
                Assert.Equal(HttpStatusCode.OK, BackFromAlipay(site, aliUser, "n2" + aliUser, AlipayKey).StatusCode);
                // Neither return signs anybody in or creates a member or joint row.
                Assert.Null(Cookie(site, "DalravikMember"));
                Assert.Equal(0L, DbHelper.Scalar("SELECT COUNT(*) FROM UserInfo WHERE UserEmail = @p0", aliUser + "_alipay@dalravik.com"));
                Assert.Equal(0L, DbHelper.Scalar("SELECT COUNT(*) FROM JointUser WHERE JointUserID = @p0", aliUser));
            }
        }
    }
}
