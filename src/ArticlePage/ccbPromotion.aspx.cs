/*
 * Shows one promotion page. Page_Load loads the promotion on the first request, and BindPromotion
 * fills the page text fields, the product table and the card price map, then binds rptPromotion to
 * the distinct categories. Binding rptPromotion raises rptPromotion_ItemDataBound for each
 * category. That handler filters the same product table to the category and to products that have
 * a card price, then binds the nested rptList. The page fields are public so the markup can render
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using Dalravik.DB.Entity;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.BizModule;

namespace ElroVia.ArticlePage
{
    public partial class ccbPromotion : PageBase
    {
        /// <summary>
        /// These header fields are set only on the first, non-postback request. On a postback the
        /// new page instance keeps null here and the default column count.
        /// </summary>
        public string ptTitle = null;
        public string ptHeard = null;
        public string ptBottom = null;
        public int columnCount = 5;  //促销商品每行显示数量
        private DataTable dtList = null;  //促销商品数据
        //获取会员的龙卡信用卡特价ccbPrice
        private Dictionary<int, decimal> ccbPrice = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A single fixed promotion ID selects what this page shows.
                BindPromotion(1180);  //促销活动编号
                Page.Title = ptTitle+ConfigurationManager.AppSettings["pageTitle"];
            }
        }

        //促销Banner(促销活动编号)
        private void BindPromotion(int ptID)
        {
            ArticleModule _module = BizModule.CreateModule<ArticleModule>();
            var ds = _module.GetPromotionDetail(ptID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ptTitle = ds.Tables[0].Rows[0]["PromotionPageTitle"].ToString();
                ptHeard = ds.Tables[0].Rows[0]["HeaderHtml"].ToString();
                ptBottom = ds.Tables[0].Rows[0]["BottomHtml"].ToString();
                // The column must hold an integer; a null or non-numeric value makes int.Parse
                // throw.
                columnCount = int.Parse(ds.Tables[0].Rows[0]["columnCount"].ToString());
                dtList = ds.Tables[1];
                // This map is loaded before DataBind below, because the nested binding in
                // rptPromotion_ItemDataBound reads it while DataBind runs.
                ccbPrice = BizModule.CreateModule<ProductModule>().GetCCBSalePrice();
                // Anonymous types compare by value, so Distinct leaves one entry per categoryID
                // and categoryName pair, in the order each first appears after sorting by BrandID.
                rptPromotion.DataSource = dtList.AsEnumerable().OrderBy(p => p["BrandID"]).Select(p => new { categoryID = p["CategoryID"], categoryName = p["CategoryName"] }).Distinct();
                rptPromotion.DataBind();
            }
            else
            {
                // Runs when the promotion has no row: the client is shown an alert and sent to the
                // site root.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "", "alert('促销活动已取消!谢谢');window.location.href='" + VirtualPathUtility.ToAbsolute("~/") + "'", true);
            }
        }


        protected void rptPromotion_ItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem ||
                e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item)
            {
                Control rpt = e.Item.FindControl("rptList");
                // The nested source cross-joins products with the card price map and keeps pairs
                // whose ProductID equals the key, so a product without a card price is dropped.
                // The results are sorted by ListOrderID.
                if (rpt != null && rpt is Repeater)
                {
                    // The data item's text looks like "{ categoryID = 12, categoryName = Shoes }".
                    // Splitting on ',' keeps "{ categoryID = 12", and splitting on '=' and
                    // trimming gives "12", which is then compared with the row's CategoryID as
                    // text.
                    string categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();

                    (rpt as Repeater).DataSource = dtList.AsEnumerable().SelectMany(p => ccbPrice, (p, ccb) => new { p, ccb }).Where(a => (int)a.p["ProductID"] == a.ccb.Key && a.p["CategoryID"].ToString() == categoryID).OrderBy(a => a.p["ListOrderID"]).Select(a => new { ProductID = a.p["ProductID"], ProductName = a.p["ProductName"], ProductDesc = a.p["ProductDesc"], MarketPrice = a.p["MarketPrice"], SalePrice = a.p["SalePrice"], Size125 = a.p["Size125"], Size220 = a.p["Size220"], AverageRank = a.p["AverageRank"], CommentTotal = a.p["CommentTotal"], inverntory = a.p["inverntory"], SaleType = a.p["SaleType"], ccbPrice = a.ccb.Value });
                    (rpt as Repeater).DataBind();
                }
            }
        }
    }
}
