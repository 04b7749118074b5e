using System;
using System.Net.Http;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The home page as a shopper opens it, through the site the test command started.</summary>
    public class HomePageTests
    {
        public static string SiteUrl
        {
            get { return Environment.GetEnvironmentVariable("ELROVIA_TEST_URL") ?? "http://127.0.0.1:8081/"; }
        }

        [Fact]
        public void HomePageShowsCatalogueAndNews()
        {
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = client.GetAsync(SiteUrl).Result;
                string html = response.Content.ReadAsStringAsync().Result;

                Assert.True(response.IsSuccessStatusCode, html);
                Assert.Contains("休闲零食", html);
                Assert.Contains("伊利纯牛奶", html);
                Assert.Contains("金龙鱼", html);
                Assert.Contains("手机充值业务正式上线", html);
            }
        }
    }
}
