/*
 * Renders a promotion page chosen by the ptID query string. On the first request it loads the
 * promotion's detail DataSet and copies the title, header HTML, footer HTML and column count into
 * public fields. It binds the outer repeater to the distinct categories found in the promotion's
 * product table, which is kept in dtList. Each outer item then raises rptPromotion_ItemDataBound,
 * which filters dtList to that category and binds the nested rptList. dtList is only assigned in
 * BindPromotion, so the nested binding depends on BindPromotion having run earlier in the same
 * request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.ArticlePage
{
    public partial class Promotions : Dalravik.WebUI.PageBase
    {
        //活动页标签
        public string ptTitle = null;
        //头部内容
        public string ptHeard = null;
        //尾部内容
        public string ptBottom = null;
        //列
        public int columnCount = 5;
        //商品集合
        private DataTable dtList = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading and binding happens on the first request only; on a postback nothing is
            // rebound and the public fields keep their defaults.
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["ptID"] != null)
                {

                    // This is a plain string compare, so only the exact text 1317 sends the
                    // visitor to the seckill page instead of binding a promotion.
                    if (Request.QueryString["ptID"] == "1317")
                    {
                        Response.Redirect("../Promotion/PromotionSecKill.aspx");
                        return;
                    }
                    // A non-numeric ptID makes Convert.ToInt32 throw, so no promotion content is
                    // bound.
                    BindPromotion(Convert.ToInt32(Request.QueryString["ptID"]));

                }
                // ptTitle is still null when there is no ptID or no matching promotion, and
                // concatenating null adds nothing, so the title is then just the configured
                // pageTitle.
                this.Title = ptTitle + System.Configuration.ConfigurationManager.AppSettings["pageTitle"];
            }
        }

        private void BindPromotion(int ptID)
        {
            ArticleModule module = BizModule.CreateModule<ArticleModule>();

            // Table 0 holds the single header row of the promotion and table 1 holds its product
            // rows; both are read below.
            DataSet ds = module.GetPromotionDetail(ptID);
            // An empty header table means the promotion no longer exists: the script shows an
            // alert and sends the browser to the site root.
            if (ds.Tables[0].Rows.Count > 0)
            {
                //活动标题
                ptTitle = ds.Tables[0].Rows[0]["PromotionPageTitle"].ToString();
                //活动页头部
                ptHeard = ds.Tables[0].Rows[0]["HeaderHtml"].ToString();
                //活动尾部
                ptBottom = ds.Tables[0].Rows[0]["BottomHtml"].ToString();
                // int.Parse on a null or empty columnCount value throws, so the stored column
                // count must be numeric.
                columnCount = int.Parse(ds.Tables[0].Rows[0]["columnCount"].ToString());
                //活动商品列表
                dtList = ds.Tables[1];

                // Anonymous types compare by property values, so Distinct collapses rows that
                // share CategoryID and the CategoryName column (exposed as BrandName). Distinct
                // keeps the first occurrence, so the brand ordering is preserved. For example,
                // rows (cat 3, A), (cat 3, A), (cat 5, B) give two outer items.
                rptPromotion.DataSource = (from p in
                                               dtList.AsEnumerable().OrderBy(p => p["BrandID"])
                                           select new { CategoryID = p["CategoryID"], BrandName = p["CategoryName"] }).Distinct();
                rptPromotion.DataBind();
            }
            else
            {
                // Registered under an empty key, with the script tags added by the final true
                // argument.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "", "alert('促销活动已取消!谢谢');window.location.href='" + VirtualPathUtility.ToAbsolute("~/") + "'", true);
            }
        }

        protected void rptPromotion_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no category and are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                var c = e.Item.FindControl("rptList");
                if (c != null && c is Repeater)
                {
                    // The category id is parsed from the anonymous item's ToString text. For
                    // example, "{ CategoryID = 7, BrandName = Shoes }" splits on ',' to "{
                    // CategoryID = 7", then on '=' to " 7", which is trimmed to "7". This works
                    // only while CategoryID is the first property. The rows of that category are
                    // then sorted by ListOrderID.
                    string categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                    (c as Repeater).DataSource = from p in dtList.AsEnumerable().Where(p => p["CategoryID"].ToString() == categoryID).OrderBy(p => p["ListOrderID"])
                                                 select new
                                                 {
                                                     ProductID = p["ProductID"],
                                                     ProductName = p["ProductName"],
                                                     ProductDesc = p["ProductDesc"],
                                                     MarketPrice = p["MarketPrice"],
                                                     SalePrice = p["SalePrice"],
                                                     Size125 = p["Size125"],
                                                     Size220 = p["Size220"],
                                                     AverageRank = p["AverageRank"],
                                                     CommentTotal = p["CommentTotal"],
                                                     inverntory = p["inverntory"],
                                                     SaleType = p["SaleType"],
                                                 };
                    (c as Repeater).DataBind();
                }
            }
        }




    }
}
