/*
 * Lists the logged-in member's product comments, fifteen per page. All comments are loaded at
 * once, and the page selected by the pageID query value is cut out in memory before binding
 * rptCommentList.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Dalravik.DB;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;

namespace ElroVia.Customer
{
    public partial class MyTopic : PageBase
    {
 
        /// <summary>
        /// Public so the markup can show the total and the pager.
        /// </summary>
        public int Total = 0;
        public int pageID = 1;
        public int pageSize = 15;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                base.IsLogin();
                if (Request.QueryString["pageID"] != null)
                {
                    // Convert.ToInt32 throws on a non-numeric pageID.
                    pageID = Convert.ToInt32(Request.QueryString["pageID"]);
                }
                if (System.Web.HttpContext.Current.Request.Cookies["UserID"] != null)
                {
                    if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.Cookies["UserID"].Value))
                    {
                        var _module = BizModule.CreateModule<FavoritesModule>();
                        DataTable dt = _module.GetCommentList(MemberTicket.Current.UserID);
                        Total = dt.Rows.Count;
                        // Rounds up: 32 comments at 15 per page give 3 pages.
                        var pageCount = Total % pageSize == 0 ? Total / pageSize : Total / pageSize + 1;
                        // A pageID past the end is clamped to the last page: with 3 pages, pageID
                        // 5 skips 30 rows and shows the last 2. A zero or negative pageID gives a
                        // negative skip, which Skip treats as zero.
                        rptCommentList.DataSource = dt.AsEnumerable().Select(f => new { ProductID = f["ProductID"], ProductName = f["ProductName"], ProductDesc = f["ProductDesc"], CategoryID = f["CategoryID"], commentID = f["commentID"], RankRate = f["RankRate"], CommentTitle = f["CommentTitle"], CommentContent = f["CommentContent"], UserID = f["UserID"], CommentDate = f["CommentDate"], ReplyID = f["ReplyID"], CommentState = f["CommentState"], Average = f["Average"] }).Skip<dynamic>((pageID > pageCount ? pageCount - 1 : pageID - 1) * pageSize).Take(pageSize);
                        rptCommentList.DataBind();
                    }
                }
            }
        }
        
    }
}
