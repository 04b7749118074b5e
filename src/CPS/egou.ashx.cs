/*
 * Serves an XML product feed: each row of the product list from ProductModule becomes one urlset
 * element under a single boot root, and the finished document is written to the response as text.
 * Each urlset carries the product's ident, name, prices, a stock flag, three picture paths, the
 * detail page address, descriptions, category and brand, most of them wrapped in CDATA sections
 * built by string concatenation. Several further elements are emitted empty.
 */
using System.Web;
using System.Xml;
using System.Data;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
using Dalravik.Framework.Member;

namespace ElroVia.CPS
{
    /// <summary>
    /// 易购网
    /// </summary>
    public class egou : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/xml";
            context.Response.Charset = "UTF-8"; 

            var proModule = BizModule.CreateModule<ProductModule>();
            // GetAllProductList runs here, but AsEnumerable and the projection are lazy, so the
            // rows are read one by one as the foreach below walks them. Each field stays the
            // object returned by the DataRow indexer, and becomes text only where it is
            // concatenated or parsed.
            var products = from p in proModule.GetAllProductList().AsEnumerable()
                           select new
                           {
                               ProductID = p["ProductID"],
                               ProductName = p["ProductName"],
                               MarketPrice = p["MarketPrice"],
                               SalePrice = p["SalePrice"],
                               ProductSpec = p["ProductSpec"],
                               Inventory = p["Inventory"],
                               Size125 = p["Size125"],
                               Size220 = p["Size220"],
                               ProductDesc = p["ProductDesc"],
                               TextDesc = p["TextDesc"],
                               CategoryName = p["CategoryName"],
                               BrandName = p["BrandName"]
                           };

            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmlDeclaration);

            XmlElement ele = doc.CreateElement("boot");
            doc.AppendChild(ele);
            XmlNode root = ele;


            // These node variables are reused for every element of every product; each node is
            // appended before the variable is reassigned, so no node is lost.
            XmlNode xn1, n11, n12, n13;
            foreach (var d in products)
            {
                xn1 = doc.CreateElement("urlset");
                
                root.AppendChild(xn1);

                n11 = doc.CreateElement("ident");
                n11.InnerXml = "<![CDATA[dalravik_" + d.ProductID + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("productname");
                n11.InnerXml = "<![CDATA[" + d.ProductName + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("refprice");
                n11.InnerXml = "<![CDATA[" + d.MarketPrice + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("price_1");
                n11.InnerXml = "<![CDATA[" + d.SalePrice + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("shiyongbuwei");
                // Setting InnerXml to an empty string still emits the element, as an empty tag, so
                // every urlset carries this field.
                n11.InnerXml =  "";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("syrenqun");
                n11.InnerXml = "";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("guige");
                n11.InnerXml = "";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("quehuo");
                // int.Parse throws if Inventory's text is not an integer, which ends the request
                // without output. Inventory 3 gives false; 0 or a negative count gives true.
                n11.InnerXml = int.Parse(d.Inventory.ToString()) > 0 ? "<![CDATA[false]]>" : "<![CDATA[true]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("picurls");
                xn1.AppendChild(n11);

                n12 = doc.CreateElement("picurllist");
                n11.AppendChild(n12);

                n13 = doc.CreateElement("smallpicurl");
                // Each picture path comes from ProductPicture.GetPicturePath with the product ID
                // reparsed from text, the fixed argument "1", a size from ProductPicture, and the
                // matching Size column as the last argument; the large picture passes true in
                // place of a column.
                n13.InnerXml = "<![CDATA[" + ProductPicture.GetPicturePath(int.Parse(d.ProductID.ToString()), "1", ProductPicture.Size125(), d.Size125) + "]]>";
                n12.AppendChild(n13);

                n13 = doc.CreateElement("picurl");
                n13.InnerXml = "<![CDATA[" + ProductPicture.GetPicturePath(int.Parse(d.ProductID.ToString()), "1", ProductPicture.Size220(), d.Size220) + "]]>";
                n12.AppendChild(n13);

                n13 = doc.CreateElement("bigpicurl");
                n13.InnerXml = "<![CDATA[" + ProductPicture.GetPicturePath(int.Parse(d.ProductID.ToString()), "1", ProductPicture.Size800(), true) + "]]>";
                n12.AppendChild(n13);

                n11 = doc.CreateElement("url");
                // The detail page address is fixed in code, with the product ID as its query
                // string.
                n11.InnerXml = "<![CDATA[http://www.shop.example/Product/ProductDetail.aspx?productID=" + d.ProductID + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("shortintro");
                n11.InnerXml = "<![CDATA[" + d.ProductDesc + "]]>";

                xn1.AppendChild(n11);

                n11 = doc.CreateElement("shortintrohtml");
                n11.InnerXml = "<![CDATA[" + d.TextDesc + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("tuijianhtml");
                n11.InnerXml = "";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("orifenlei");
                n11.InnerXml = "<![CDATA[" + d.CategoryName + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("pinpai");
                n11.InnerXml = "<![CDATA[" + d.BrandName + "]]>";
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("color");
                n11.InnerXml ="" ;
                xn1.AppendChild(n11);

                n11 = doc.CreateElement("chandi");
                n11.InnerXml = "";
                xn1.AppendChild(n11);

            }
            // doc.InnerXml includes the declaration node. Response.End stops all further
            // processing of the request once the document is written.
            context.Response.Write(doc.InnerXml);
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler for each request.
                return false;
            }
        }
    }
}
