using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The home page as a shopper opens it.</summary>
    public class HomePageTests
    {
        [Fact]
        public void HomePageShowsCatalogueBrandsAndNews()
        {
            using (Site site = new Site())
            {
                string html = site.Get("/");

                Assert.Contains("休闲零食", html);
                Assert.Contains("伊利纯牛奶", html);
                Assert.Contains("金龙鱼", html);
                Assert.Contains("手机充值业务正式上线", html);
            }
        }
    }
}
