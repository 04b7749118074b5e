/*
 * Builds the product detail page on the first request. It reads productID from the query and
 * answers a group-buy product with a 301 to the group-buy page. It then loads the product data
 * set, sets the title, binds the feedback repeater and builds the free-shipping text. The public
 * helpers sum prices per product group, read browse history from a cookie, and count comments or
 * weigh them by rank.
 */
namespace ElroVia.Product
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI.WebControls;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;

    public class ProductDetail : PageBase
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int productID = 0;

        /// <summary>
        /// Filled by GetProductDetail; row 0 of table 0 holds the CategoryID, ProductName and
        /// ProductDesc used for the title.
        /// </summary>
        public DataSet dsProductInfo;

        /// <summary>
        /// Stays null when no free-shipping area comes back; otherwise Page_Load builds it.
        /// </summary>
        public string FreeDeliver = null;
        protected HtmlResource cssProductDetail;
        protected HtmlResource cssJqzoom;
        protected HtmlResource jsProductDetail;
        protected HtmlResource jsProductList;
        protected HtmlResource jsRequest;
        protected HtmlResource jsJQzoom;
        protected HtmlResource jsAdd;
        protected HtmlResource HtmlResource4;
        protected Repeater rptCommentList;
        protected Repeater rptFeedBackList;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // A missing productID redirects home, and Response.Redirect ends the request, so
                // the code below runs only with an id.
                if (Request.QueryString["productID"] != null)
                    productID = Convert.ToInt32(Request.QueryString["productID"]);
                else
                    Page.Response.Redirect("~/Default.aspx");

                // A group id above zero means the product belongs to a group buy.
                int GroupID = BizModule.CreateModule<GroupBuyModule>().GetIsGroupBuy(productID);

                if (GroupID> 0)
                {
                    // The status and Location header are set without ending the response, so
                    // loading the product below still runs.
                    Response.Status = "301 Moved Permanently";
                    Response.AddHeader("Location", VirtualPathUtility.ToAbsolute("~/GroupBuy/TuanGou.aspx") + "?GroupID=" + GroupID);
                }

                var cm = BizModule.CreateModule<ProductModule>();
                dsProductInfo = cm.GetProductDetail(productID);

                // An empty first table means no such product, and the visitor is sent home.
                if (dsProductInfo.Tables[0].Rows.Count <= 0)
                {
                    Page.Response.Redirect("~/Default.aspx");
                }

                // The value from PageTitleMeta becomes the third comma-separated part of the
                // title, after name and description.
                string productCateTitletag = PageTitleMeta(Page, Convert.ToInt32(dsProductInfo.Tables[0].Rows[0]["CategoryID"]));
                this.Page.Title = dsProductInfo.Tables[0].Rows[0]["ProductName"].ToString() + ','
                    + dsProductInfo.Tables[0].Rows[0]["ProductDesc"].ToString() + ','
                    + productCateTitletag;

                //绑定评论
                this.BindFeedBackList();
                IList<Areas> list = cm.GetFreeShippingArea(this.productID);
                // An entry with AreaID 0 takes precedence: FreeDeliver becomes the bare label and
                // named areas are ignored.
                if (list.Where(a => a.AreaID == 0).Count() > 0)
                    FreeDeliver = "免运费";
                else
                {
                    // Each area name gets a trailing comma, and the last comma is then removed
                    // before a space and the label are added. For example, areas A and B give
                    // "A,B," trimmed to "A,B".
                    foreach (Areas g in list)
                    {
                        FreeDeliver += g.AreaName + ",";
                    }
                    if (!String.IsNullOrEmpty(FreeDeliver))
                    {
                        FreeDeliver = FreeDeliver.Remove(FreeDeliver.Trim().Length - 1, 1);

                        FreeDeliver += " 免运费";
                    }
                }
            }
        }

        /// <summary>
        /// Sums ProductQuantity times MarketPrice over rows whose ProductGroupID text equals
        /// GroupID's text, then formats with two decimals. Rows (2, 3.50) and (1, 4.00) give
        /// "11.00", and no matching rows give "0.00".
        /// </summary>
        public string getMarketPrice(DataTable dt, object GroupID)
        {
            decimal price;

            price = dt.AsEnumerable().Where(p => p["ProductGroupID"].ToString() == GroupID.ToString())
                .Sum(p => Convert.ToInt32(p["ProductQuantity"]) * Convert.ToDecimal(p["MarketPrice"]));
            return price.ToString("F2");
        }

        /// <summary>
        /// Works like getMarketPrice but uses SalePrice and takes an int group id.
        /// </summary>
        public string GetSalePrice(DataTable dt, int groupId)
        {
            decimal price;

            price = dt.AsEnumerable().Where(p => p["ProductGroupID"].ToString() == groupId.ToString())
                .Sum(p => Convert.ToInt32(p["ProductQuantity"]) * Convert.ToDecimal(p["SalePrice"]));

            return price.ToString("F2");
        }

        /// <summary>
        /// 绑定浏览记录
        /// </summary>
        public IList<ProductListItem> BindBrowseProduct(out string[] productIDs)
        {
            ProductModule pm = BizModule.CreateModule<ProductModule>();
            productIDs = null;
            if (Request.Cookies["Browse"] != null)
            {
                // The decoded cookie is expected to end with a comma, and text after the last
                // comma is cut. "5,8,13," gives ids 5, 8 and 13, and at most the first 10 ids go
                // to GetBrowseProduct.
                string value = HttpUtility.UrlDecode(Request.Cookies["Browse"].Value);
                if (!String.IsNullOrEmpty(value))
                {
                    value = value.Remove(value.LastIndexOf(','));
                    productIDs = value.Split(',');
                    productIDs = productIDs.Take(10).ToArray();
                    return pm.GetBrowseProduct(productIDs);
                }
            }
            // Returns null, with productIDs null, when the cookie is missing or empty.
            return null;
        }

        /// <summary>
        /// 绑定评论列表
        /// </summary>
        public void BindFeedBackList()
        {
            ProductCommentModule pcm = BizModule.CreateModule<ProductCommentModule>();
            // Reads this.productID, so Page_Load has to set productID before calling this method.
            this.rptFeedBackList.DataSource = pcm.GetProductFeedBack(this.productID);
            this.rptFeedBackList.DataBind();
        }

        public int GetCommentSum(IList<ProductComment> list, int rank)
        {
            // Counts the comments whose RankRate equals rank.
            return list.Count(c => c.RankRate == rank);
        }

        /// <summary>
        /// Returns num times rank divided by total, times 100, and returns 0 for total 0 instead of
        /// dividing. The product is cast to decimal before the division, so num 3, rank 5, total 30
        /// gives 15/30 = 0.5, then 50.
        /// </summary>
        public Decimal GetCommentRatio(int num, int rank, int total)
        {
            if (total == 0)
            {
                return 0;
            }
            else
                return (decimal)(num * rank) / total * 100;
        }
    }
}
