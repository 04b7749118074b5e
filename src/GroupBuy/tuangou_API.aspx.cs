/*
 * Serves group-buy deals as an XML feed. Page_Load reads the numeric "type" query value and loads
 * the full deal list once. It then writes the same deals in one of five layouts: general (0), 1,
 * 360, 800 or 57. The whole document is built in one StringBuilder, written to the response, and
 * the request is ended so no page markup follows the XML. The designer's form1 field is never
 * touched here.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient ;

using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;


namespace ElroVia.GroupBuy
{
    public partial class tuangou_API : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The content type and charset set here match the encoding named in the XML
            // declaration appended below, so clients decode the Chinese text as UTF-8.
            this.Response.ContentType = "text/xml";
            this.Response.Charset = "UTF-8";
            int iType = 0;
            // If "type" is missing or not a number, TryParse leaves iType at 0 and the general
            // layout is served. A number with no matching case, such as 5, yields a body holding
            // only the XML declaration.
            int.TryParse(this.Request.QueryString["type"], out iType);
            GroupBuyModule oGroupBuyModule = BizModule.CreateModule<GroupBuyModule>();
            // The list is fetched before the layout is chosen, so every request loads all deals,
            // even one that matches no case. An empty list still produces the empty root element
            // for the known layouts.
            IList<Dalravik.DB.Entity.GroupBuy> lstGroupBuy = oGroupBuyModule.GetGroupBuyList();
            StringBuilder stbData = new StringBuilder();
            // The declaration is written before any layout; every case then appends exactly one
            // root element after it.
            stbData.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            switch (iType)
            {
                //通用
                case 0:
                    // General layout: each deal becomes a url element whose display block carries
                    // fixed site and city text plus the deal's own fields.
                    stbData.Append("<urlset>");
                    foreach (Dalravik.DB.Entity.GroupBuy oGroupBuy in lstGroupBuy)
                    {
                        stbData.Append("<url>");
                        // The deal page link is built from GroupID, and that same id also names
                        // the image file on the next lines.
                        stbData.AppendFormat("<loc>http://www.shop.example/GroupBuy/tuangou.aspx?GroupID={0}</loc>", oGroupBuy.GroupID);
                        stbData.Append("<data>");
                        stbData.Append("<display>");
                        stbData.Append("<website>示例商城</website>");
                        stbData.AppendFormat("<siteurl>{0}</siteurl>","http://www.shop.example");
                        stbData.Append("<city>全国</city>");
                        // The title is wrapped in CDATA with a space on each side, so markup
                        // characters in it need no escaping, but consumers see the padding spaces.
                        stbData.AppendFormat("<title><![CDATA[ {0} ]]></title>", oGroupBuy.GroupTitle);
                        // Image paths follow the pattern GroupID_ProductID_big.gif. For example,
                        // group 12 with product 345 gives 12_345_big.gif.
                        stbData.AppendFormat("<image>http://pic.shop.example/GroupPic/{0}_{1}_big.gif</image>", oGroupBuy.GroupID, oGroupBuy.ProductID);
                        // The dates here use DateTime's default ToString, so their format follows
                        // the server's current culture rather than a fixed pattern.
                        stbData.AppendFormat("<startTime>{0}</startTime>", oGroupBuy.StartDate);
                        stbData.AppendFormat("<endTime>{0}</endTime>", oGroupBuy.EndDate);
                        stbData.AppendFormat("<value>{0}</value>", oGroupBuy.MarketPrice);
                        stbData.AppendFormat("<price>{0}</price>", oGroupBuy.SalePrice);
                        // The rebate is sale price divided by market price, times ten, shown with
                        // two decimals. It expresses the sale price in tenths of the market price.
                        stbData.AppendFormat("<rebate>{0}</rebate>", (oGroupBuy.SalePrice / oGroupBuy.MarketPrice * 10).ToString("F2"));
                        stbData.AppendFormat("<bought>{0}</bought>", oGroupBuy.BuyNum);
                        stbData.Append("</display>");
                        stbData.Append("</data>");
                        stbData.Append("</url>");
                    }
                    stbData.Append("</urlset>");
                    break;
                //搜房
                case 1:
                    // Layout 1 matches the general one but adds category, shop and position
                    // fields, and it leaves out the bought count.
                    stbData.Append("<urlset>");
                    // iRecNo counts deals in list order and is used only to flag the first one.
                    int iRecNo = 1;
                    foreach (Dalravik.DB.Entity.GroupBuy oGroupBuy in lstGroupBuy)
                    {
                        stbData.Append("<url>");
                        stbData.AppendFormat("<loc>http://www.shop.example/GroupBuy/tuangou.aspx?GroupID={0}</loc>", oGroupBuy.GroupID);
                        stbData.Append("<data>");
                        stbData.Append("<display>");
                        stbData.Append("<website>示例商城</website>");
                        stbData.AppendFormat("<siteurl>{0}</siteurl>","http://www.shop.example");
                        stbData.Append("<city>全国</city>");
                        // The category is always the constant 4 for every deal.
                        stbData.AppendFormat("<category>{0}</category>", 4);
                        stbData.Append("<dpshopid></dpshopid>");
                        stbData.Append("<range></range>");
                        stbData.Append("<address></address>");
                        // Only the first deal in list order gets major = 1; every later deal gets
                        // 0. The list's order therefore decides which deal is flagged.
                        stbData.AppendFormat("<major>{0}</major>", iRecNo == 1 ? 1 : 0);
                        stbData.AppendFormat("<title><![CDATA[ {0} ]]></title>", oGroupBuy.GroupTitle);
                        stbData.AppendFormat("<image>http://pic.shop.example/GroupPic/{0}_{1}_big.gif</image>", oGroupBuy.GroupID, oGroupBuy.ProductID);
                        stbData.AppendFormat("<startTime>{0}</startTime>", oGroupBuy.StartDate);
                        stbData.AppendFormat("<endTime>{0}</endTime>", oGroupBuy.EndDate);
                        stbData.AppendFormat("<value>{0}</value>", oGroupBuy.MarketPrice);
                        stbData.AppendFormat("<price>{0}</price>", oGroupBuy.SalePrice);
                        stbData.AppendFormat("<rebate>{0}</rebate>", (oGroupBuy.SalePrice / oGroupBuy.MarketPrice * 10).ToString("F2"));
                        stbData.Append("</display>");
                        stbData.Append("</data>");
                        stbData.Append("</url>");
                        iRecNo++;
                    }
                    stbData.Append("</urlset>");
                    break;
                //奇虎360
                case 360:
                    // Layout 360 uses a data root with one goodsdata/goods pair per deal, keyed by
                    // the goods id attribute.
                    stbData.Append("<data>");
                    stbData.Append("<site_name>示例商城</site_name>");
                    foreach (Dalravik.DB.Entity.GroupBuy oGroupBuy in lstGroupBuy)
                    {
                        stbData.Append("<goodsdata>");
                        stbData.AppendFormat("<goods id=\"{0}\">", oGroupBuy.GroupID);
                        stbData.AppendFormat("<city_name>{0}</city_name>", "全国");
                        stbData.AppendFormat("<site_url>{0}</site_url>","http://www.shop.example/");
                        // Unlike the other layouts, the title and description here are written
                        // XML-escaped, not inside CDATA.
                        stbData.AppendFormat("<title>{0}</title>", System.Security.SecurityElement.Escape(oGroupBuy.GroupTitle));
                        stbData.AppendFormat("<goods_url>http://www.shop.example/GroupBuy/tuangou.aspx?GroupID={0}</goods_url>", oGroupBuy.GroupID);
                        // The description comes from Description here, while layouts 800 and 57
                        // use ProductDesc.
                        stbData.AppendFormat("<desc>{0}</desc>", System.Security.SecurityElement.Escape(oGroupBuy.Description));
                        stbData.AppendFormat("<class>{0}</class>", "精品购物");
                        stbData.AppendFormat("<img_url>http://pic.shop.example/GroupPic/{0}_{1}_big.gif</img_url>", oGroupBuy.GroupID, oGroupBuy.ProductID);
                        stbData.AppendFormat("<original_price>{0}</original_price>", oGroupBuy.MarketPrice);
                        stbData.AppendFormat("<sale_price>{0}</sale_price>", oGroupBuy.SalePrice);
                        stbData.AppendFormat("<sale_rate>{0}</sale_rate>", (oGroupBuy.SalePrice / oGroupBuy.MarketPrice * 10).ToString("F2"));
                        stbData.AppendFormat("<sales_num>{0}</sales_num>", oGroupBuy.BuyNum);
                        // The stock figure is fixed at 10000 and is not read from the deal.
                        stbData.AppendFormat("<goods_num>{0}</goods_num>", 10000);
                        // The "yyy" year specifier pads to at least three digits, so four-digit
                        // years print in full. The result is a compact
                        // year-month-day-hour-minute-second string with no separators.
                        stbData.AppendFormat("<start_time>{0}</start_time>", oGroupBuy.StartDate.ToString("yyyMMddHHmmss"));
                        stbData.AppendFormat("<close_time>{0}</close_time>", oGroupBuy.EndDate.ToString("yyyMMddHHmmss"));
                        stbData.Append("<merchant_name>示例商城</merchant_name>");
                        stbData.Append("<merchant_tel>400-000-0000</merchant_tel>");
                        // The spend window reuses the deal's own start and end dates.
                        stbData.AppendFormat("<spend_start_time>{0}</spend_start_time>", oGroupBuy.StartDate.ToString("yyyMMddHHmmss"));
                        stbData.AppendFormat("<spend_close_time>{0}</spend_close_time>", oGroupBuy.EndDate.ToString("yyyMMddHHmmss"));
                        stbData.AppendFormat("<merchant_addr>{0}</merchant_addr>", "示例路1号");
                        stbData.AppendFormat("<hot_area>CBD</hot_area>");
                        stbData.Append("<longitude></longitude>");
                        stbData.Append("<latitude></latitude>");
                        stbData.Append("</goods>");
                        stbData.Append("</goodsdata>");
                    }
                    stbData.Append("</data>");
                    break;
                //团800
                case 800:
                    // Layout 800 uses one fixed partner link in loc for every deal. Each deal is
                    // instead told apart by the identifier element below.
                    stbData.Append("<urlset>");
                    foreach (Dalravik.DB.Entity.GroupBuy oGroupBuy in lstGroupBuy)
                    {
                        stbData.Append("<url>");
                        stbData.Append("<loc>http://www.shop.example/CPS/tuan800.aspx?recom_partner=PARTNER_ID</loc>");
                        stbData.Append("<data>");
                        stbData.Append("<display>");
                        stbData.Append("<website>示例商城</website>");
                        stbData.AppendFormat("<identifier>{0}</identifier>", oGroupBuy.GroupID);
                        stbData.AppendFormat("<siteurl>{0}</siteurl>", "http://www.shop.example/GroupBuy/tuangou.aspx");
                        stbData.Append("<city>全国</city>");
                        stbData.AppendFormat("<title><![CDATA[ {0} ]]></title>", oGroupBuy.GroupTitle);
                        stbData.AppendFormat("<image>http://pic.shop.example/GroupPic/{0}_{1}_big.gif</image>", oGroupBuy.GroupID, oGroupBuy.ProductID);
                        stbData.Append("<tag>邮购,生活</tag>");
                        // The start time is cut to midnight of the start day. Any time-of-day in
                        // StartDate is dropped.
                        stbData.AppendFormat("<startTime>{0}</startTime>", oGroupBuy.StartDate.ToString("yyyy-MM-dd") + " 00:00:00");
                        // The end time is midnight after the end date, so the whole last day
                        // counts. For example, an EndDate at 15:30 on some day becomes 00:00:00 of
                        // the following day.
                        stbData.AppendFormat("<endTime>{0}</endTime>", oGroupBuy.EndDate.AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00");
                        stbData.AppendFormat("<value>{0}</value>", oGroupBuy.MarketPrice);
                        stbData.AppendFormat("<price>{0}</price>", oGroupBuy.SalePrice);
                        stbData.AppendFormat("<bought>{0}</bought>", oGroupBuy.BuyNum);
                        stbData.Append("<maxQuota></maxQuota>");
                        stbData.Append("<minQuota></minQuota>");
                        stbData.Append("<post>yes</post>");
                        stbData.Append("<soldOut>no</soldOut>");
                        stbData.Append("<priority></priority>");
                        // The merchant end time uses the same next-midnight value as endTime.
                        stbData.AppendFormat("<merchantEndTime>{0}</merchantEndTime>", oGroupBuy.EndDate.AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00");
                        stbData.Append("<tip></tip>");
                        // The detail uses ProductDesc inside CDATA, padded with spaces like the
                        // title.
                        stbData.AppendFormat("<detail><![CDATA[ {0} ]]></detail>",
                            oGroupBuy.ProductDesc);
                        stbData.AppendFormat("<rebate>{0}</rebate>", (oGroupBuy.SalePrice / oGroupBuy.MarketPrice * 10).ToString("F2"));
                        stbData.Append("</display>");
                        // The shops block holds a single shop with the site name and phone. Its
                        // address, area and coordinates are left empty.
                        stbData.Append("<shops>");
                        stbData.Append("<shop>");
                        stbData.AppendFormat("<name>{0}</name>", "示例商城");
                        stbData.Append("<tel>400-000-0000</tel>");
                        stbData.Append("<addr></addr>");
                        stbData.Append("<area></area>");
                        stbData.Append("<longitude></longitude>");
                        stbData.Append("<latitude></latitude>");
                        stbData.Append("</shop>");
                        stbData.Append("</shops>");
                        stbData.Append("</data>");
                        stbData.Append("</url>");
                    }
                    stbData.Append("</urlset>");
                    break;
                //百万账号
                case 57:
                    // Layout 57 has the same element set as layout 800, but it links each deal's
                    // own page and writes times as whole seconds.
                    stbData.Append("<urlset>");
                    foreach (Dalravik.DB.Entity.GroupBuy oGroupBuy in lstGroupBuy)
                    {
                        stbData.Append("<url>");
                        stbData.AppendFormat("<loc>http://www.shop.example/GroupBuy/tuangou.aspx?GroupID={0}</loc>", oGroupBuy.GroupID);
                        stbData.Append("<data>");
                        stbData.Append("<display>");
                        stbData.Append("<website>示例商城</website>");
                        stbData.AppendFormat("<identifier>{0}</identifier>", oGroupBuy.GroupID);
                        stbData.AppendFormat("<siteurl>{0}</siteurl>", "http://www.shop.example/GroupBuy/tuangou.aspx");
                        stbData.Append("<city>全国</city>");
                        stbData.AppendFormat("<title><![CDATA[ {0} ]]></title>", oGroupBuy.GroupTitle);
                        stbData.AppendFormat("<image>http://pic.shop.example/GroupPic/{0}_{1}_big.gif</image>", oGroupBuy.GroupID, oGroupBuy.ProductID);
                        stbData.Append("<tag>邮购,生活</tag>");
                        // Seconds are counted from 1970-01-01 parsed with no time zone. The
                        // subtraction therefore uses StartDate's clock as is, with no UTC
                        // conversion. The fractional part is dropped by the int cast.
                        stbData.AppendFormat("<startTime>{0}</startTime>", (int)((oGroupBuy.StartDate-DateTime.Parse("1970-01-01")).TotalSeconds));
                        stbData.AppendFormat("<endTime>{0}</endTime>", (int)((oGroupBuy.EndDate-DateTime.Parse("1970-01-01")).TotalSeconds));
                        stbData.AppendFormat("<value>{0}</value>", oGroupBuy.MarketPrice);
                        stbData.AppendFormat("<price>{0}</price>", oGroupBuy.SalePrice);
                        stbData.AppendFormat("<bought>{0}</bought>", oGroupBuy.BuyNum);
                        stbData.Append("<maxQuota></maxQuota>");
                        stbData.Append("<minQuota></minQuota>");
                        stbData.Append("<post>yes</post>");
                        stbData.Append("<soldOut>no</soldOut>");
                        stbData.Append("<priority></priority>");
                        // The merchant end time is the raw EndDate in seconds. It is not advanced
                        // to the next midnight, unlike layout 800.
                        stbData.AppendFormat("<merchantEndTime>{0}</merchantEndTime>", (int)((oGroupBuy.EndDate-DateTime.Parse("1970-01-01")).TotalSeconds));
                        stbData.Append("<tip></tip>");
                        stbData.AppendFormat("<detail><![CDATA[ {0} ]]></detail>",
                            oGroupBuy.ProductDesc);
                        stbData.AppendFormat("<rebate>{0}</rebate>", (oGroupBuy.SalePrice / oGroupBuy.MarketPrice * 10).ToString("F2"));
                        stbData.Append("</display>");
                        stbData.Append("<shops>");
                        stbData.Append("<shop>");
                        stbData.AppendFormat("<name>{0}</name>", "示例商城");
                        stbData.Append("<tel>400-000-0000</tel>");
                        stbData.Append("<addr></addr>");
                        stbData.Append("<area></area>");
                        stbData.Append("<longitude></longitude>");
                        stbData.Append("<latitude></latitude>");
                        stbData.Append("</shop>");
                        stbData.Append("</shops>");
                        stbData.Append("</data>");
                        stbData.Append("</url>");
                    }
                    stbData.Append("</urlset>");
                    break;

            }
            // The XML is sent in one write after the whole document is built, so an exception
            // during building sends none of it.
            this.Response.Write(stbData.ToString());
            // Ending the response stops page processing, so the aspx markup (including form1) is
            // never rendered after the XML.
            this.Response.End();
        }
    }
}
