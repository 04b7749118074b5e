/*
 * Checks framework rules directly, without the site: how DataViewRecord converts and looks up
 * values, that PageBase's 3DES decrypts only with the key it encrypted with, and the pager links
 * HtmlFenye builds.
 */
using System;
using Dalravik.DB.Entity;
using Dalravik.WebUI;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>The framework rules the jobs rest on.</summary>
    public class CoreRulesTests
    {
        [Fact]
        public void DataViewRecordConvertsBetweenNumberTypes()
        {
            DataViewRecord record = new DataViewRecord();
            record.Add("Product.ProductID", 7);
            record["SalePromotion.BuyNumType"] = (byte)2;
            record["Price"] = 12.5m;

            // A stored int reads back as short or decimal, and a byte reads back as int or byte.
            Assert.Equal((short)7, record.GetValue<short>("Product.ProductID"));
            Assert.Equal(7m, record.GetValue<decimal>("Product.ProductID"));
            Assert.Equal(2, record.GetValue<int>("SalePromotion.BuyNumType"));
            Assert.Equal((byte)2, record.GetValue<byte>("SalePromotion.BuyNumType"));
            // A missing key gives the type's default (0) or an empty string rather than throwing;
            // keys match regardless of case, as "price" finds "Price".
            Assert.Equal(0, record.GetValue<int>("Missing.Key"));
            Assert.Equal("12.5", record.ToSafeString("Price"));
            Assert.Equal(string.Empty, record.ToSafeString("Missing.Key"));
            Assert.True(record.ContainsKey("price"));
        }

        [Fact]
        public void TripleDesRoundTripsOnlyWithTheSameKey()
        {
            string cipher = PageBase.Encrypt3DES("10001|会员@example.com", "ElroVia-Activation-Key");

            Assert.NotEqual("10001|会员@example.com", cipher);
            Assert.Equal("10001|会员@example.com", PageBase.Decrypt3DES(cipher, "ElroVia-Activation-Key"));
            // Decrypting with a different key does not give back the plain text.
            Assert.NotEqual("10001|会员@example.com", PageBase.Decrypt3DES(cipher, "another key"));
        }

        [Fact]
        public void HtmlFenyeLinksOtherPagesAndMarksTheCurrentOne()
        {
            // 35 records at 10 a page make 4 pages, so page 2 links to pages 1, 3 and 4 and none
            // links to page 5; the & in the URL is encoded as &amp;.
            string html = ProductPicture.HtmlFenye(10, 2, 35, "/Product/index.aspx?cid=1&pageID=2");

            Assert.Contains("<span class=\"current\">2</span>", html);
            Assert.Contains("href=\"/Product/index.aspx?cid=1&amp;pageID=1\">上一页</a>", html);
            Assert.Contains("href=\"/Product/index.aspx?cid=1&amp;pageID=4\">4</a>", html);
            Assert.Contains("href=\"/Product/index.aspx?cid=1&amp;pageID=3\">下一页</a>", html);
            Assert.DoesNotContain("pageID=5", html);
            // A single page of records produces no pager at all.
            Assert.Equal(string.Empty, ProductPicture.HtmlFenye(10, 1, 10, "/x.aspx"));
        }
    }
}
