/*
 * Shows a timed promotion page. On the first load it reads a DataSet. The first row of table 0
 * supplies the title, header content and start and end times. Table 1 feeds the outer repeater.
 * Table 2 is kept in a field so that each outer item's ItemDataBound can fill its nested repeater
 * with that group's products. When table 0 has no rows, it registers an alert script that sends
 * the browser to the site root.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.DB.Access;
using Dalravik.Framework.BizModule;
using System.Data;
using Dalravik.Framework.Web;
using Dalravik.Framework.Member;

namespace ElroVia.ArticlePage
{
    public partial class Panicbuy : PageBase
    {
        public Main Master
        {
            get { return (Main)this.Page.Master; }
        }

        /// <summary>
        /// panicDate is the moment the page targets: the start time while the sale has not begun,
        /// and the end time once it has begun.
        /// </summary>
        public DateTime panicDate, startDate, endDate;

        DataTable dtList = null;
        /// <summary>
        /// 1 while the start time is still ahead, 2 once it has passed.
        /// </summary>
        public int panicbuyType = 1;
        public string pTitle = "";
        public string headHTML = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ArticleModule articleModule = BizModule.CreateModule<ArticleModule>();
                DataSet ds = articleModule.GetHalfProduct(2);
                if (ds.Tables[0].Rows.Count > 0)
                {


                    var dt = ds.Tables[0];
                    startDate = (DateTime)dt.Rows[0]["StartDate"];
                    endDate = (DateTime)dt.Rows[0]["EndDate"];
                    panicDate = startDate;
                    pTitle = dt.Rows[0]["Title"].ToString();
                    headHTML = dt.Rows[0]["HeadURL"].ToString();
                    // Example with start 10:00 and end 18:00: at 11:00 panicDate becomes 18:00 and
                    // the type becomes 2; at 09:00 panicDate stays 10:00 and the type stays 1.
                    if (startDate <= DateTime.Now)
                    {
                        panicDate = endDate;
                        panicbuyType = 2;
                    }
                    // This must be set before the DataBind below, because the ItemDataBound
                    // handler that the call fires reads dtList.
                    dtList = ds.Tables[2];
                    rptPromotion.DataSource = ds.Tables[1];
                    rptPromotion.DataBind();
                }
                else
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "", "alert('促销活动已结束!谢谢');window.location.href='" + VirtualPathUtility.ToAbsolute("~/") + "'", true);

            }
            Master.NavPage = "ban";
        }
        protected void rptPromotion_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data row, so only data items get a
            // nested list.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                var rptList = e.Item.FindControl("rptList");
                if (rptList != null && rptList is Repeater)
                {
                    // Products whose GroupID equals this row's SaleGroupID, ordered by
                    // ListOrderID, with TotalQuantity converted to int and the other columns
                    // passed through as they are.
                    var drv = e.Item.DataItem as DataRowView;
                    (rptList as Repeater).DataSource = dtList.AsEnumerable().Where(p => Convert.ToInt32(p["GroupID"]) == Convert.ToInt32(drv["SaleGroupID"]))
                       .OrderBy(p => p["ListOrderID"])
                       .Select(p => new
                       {
                           ProductID = p["ProductID"],
                           ProductName = p["ProductName"],
                           ProductDesc = p["ProductDesc"],
                           MarketPrice = p["MarketPrice"],
                           SalePromotionPrice = p["SalePromotionPrice"],
                           Size220 = p["Size220"],
                           inverntory = p["inverntory"],
                           SaleType = p["SaleType"],
                           AllowQuantity = p["AllowQuantity"],
                           TotalQuantity = Convert.ToInt32(p["TotalQuantity"])
                       });
                    (rptList as Repeater).DataBind();
                }
            }
        }
    }

}
