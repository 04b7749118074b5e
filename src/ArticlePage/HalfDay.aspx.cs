/*
 * Shows a half-day promotion. On the first load, ArticleModule.GetHalfProduct(1) returns a
 * DataSet: the first table holds the campaign header (dates, title, head HTML), the second the
 * sale groups and the third the products. Page_Load fills the public fields the markup reads,
 * keeps the product table in dtList, and binds the groups to rptPromotion. Binding raises
 * rptPromotion_ItemDataBound once per group, which filters dtList to that group's products for the
 * nested rptList repeater, so dtList must be assigned before DataBind. When no header row comes
 * back, a script alert sends the browser to the site root.
 */
namespace ElroVia.ArticlePage
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Dalravik.DB;
    using Dalravik.DB.Entity;
    using Dalravik.Framework;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using System.Data;
    using System.Linq;

    public class HalfDay : PageBase
    {

        #region 前台控件的变量
        protected Dalravik.WebUI.WebControl.HtmlResource cssCategory;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource cssNewsList;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource2;
        protected Dalravik.WebUI.WebControl.HtmlResource jsProductDetail;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource3;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;
        protected Dalravik.WebUI.WebControl.HtmlResource jsAdd;
        protected Repeater rptPromotion;

        #endregion

        /// <summary>
        /// panicbuyType and panicDate change together in Page_Load. Before the start time they stay
        /// 1 and startDate; from the start time on they become 2 and endDate.
        /// </summary>
        public int panicbuyType=1;
        public string pTitle = "";
        public string headHTML = "";

        public DateTime panicDate;
        public DateTime startDate;
        public DateTime endDate;

        #region 页面加载

        /// <summary>
        /// Holds the third table so rptPromotion_ItemDataBound can pick each group's products out
        /// of it; it is only assigned on a first, non-postback load.
        /// </summary>
        private DataTable dtList = null;

        /// <summary>
        /// 页面加载事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ArticleModule article = BizModule.CreateModule<ArticleModule>();

                DataSet ds = article.GetHalfProduct(1);
                
                // Only the first header row is read. Once a header row exists, Tables[1] and
                // Tables[2] are read without a count check, so the DataSet must carry all three
                // tables.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        DataTable dt = ds.Tables[0];
                        startDate = (DateTime)dt.Rows[0]["StartDate"];
                        endDate =(DateTime)dt.Rows[0]["EndDate"];
                        panicDate = startDate;

                        pTitle = dt.Rows[0]["Title"].ToString();
                        headHTML = dt.Rows[0]["HeadURL"].ToString();

                        // Example: with a start of 10:00, a request at 11:00 gives panicDate =
                        // endDate and type 2, while one at 09:00 keeps startDate and type 1; the
                        // start moment itself counts as started.
                        if (startDate <= DateTime.Now)
                        {
                            panicDate = endDate;
                            panicbuyType = 2;
                        }

                        dtList = ds.Tables[2];

                        rptPromotion.DataSource = ds.Tables[1];
                        rptPromotion.DataBind();
                    }
                }
                else
                {
                    // Shows the alert text and then sets location to the application root resolved
                    // by VirtualPathUtility.ToAbsolute.
                    ScriptManager.RegisterClientScriptBlock(this.Page, base.GetType(), "", "alert('促销活动已结束!谢谢');window.location.href='" + VirtualPathUtility.ToAbsolute("~/") + "'", true);
           
                }

            }

        }

        protected void rptPromotion_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only Item and AlternatingItem rows carry a DataItem; header, footer and separator
            // rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Control itemCtrl = e.Item.FindControl("rptList");
                if (itemCtrl != null && itemCtrl is Repeater)
                {
                    var drv = e.Item.DataItem as DataRowView;

                    // Keeps rows whose GroupID equals this group's SaleGroupID (both converted to
                    // int), sorted by ListOrderID. The projection renames Size220 to ImageSmall
                    // and inverntory to Inventory for the nested template. The query runs when
                    // DataBind enumerates it, and Convert.ToInt32 on a DBNull TotalQuantity throws
                    // at that point.
                    var dr = (from DataRow p in dtList.AsEnumerable()
                              where Convert.ToInt32(p["GroupID"]) == Convert.ToInt32(drv["SaleGroupID"])
                              orderby p["ListOrderID"]
                              select p).Select(p =>
                                  new
                                  {
                                      ProductID = p["ProductID"],
                                      ProductName = p["ProductName"],
                                      ProductDesc = p["ProductDesc"],
                                      MarketPrice = p["MarketPrice"],
                                      SalePromotionPrice = p["SalePromotionPrice"],
                                      ImageSmall = p["Size220"],
                                      Inventory = p["inverntory"],
                                      SaleType = p["SaleType"],
                                      AllowQuantity = p["AllowQuantity"],
                                      TotalQuantity=Convert.ToInt32(p["TotalQuantity"]),
                                  });

                    (itemCtrl as Repeater).DataSource = dr;
                    (itemCtrl as Repeater).DataBind();
                }
            }
        }

        #endregion
    }
}
