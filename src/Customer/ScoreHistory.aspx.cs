/*
 * Lists the signed-in member's score records newest first, one page at a time. On the first
 * request it reads pageID from the query string and loads every record for
 * MemberTicket.Current.UserID. It stores the count in Total and binds only the slice for the
 * requested page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using System.Data;
using Dalravik.DB.Entity;

namespace ElroVia.Customer
{
    public class ScoreHistory : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource jsCustomer;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;
        protected System.Web.UI.WebControls.Repeater rptRecordList;

        public int Total = 0;
        public int pageID = 1;
        public int pageSize = 20;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["pageID"] != null)
                    pageID = Convert.ToInt32(Request.QueryString["pageID"]);

                var scoreList = BizModule.CreateModule<UserInforModule>().GetScoreRecord(MemberTicket.Current.UserID).OrderByDescending(u => u.RecordTime).ToList();
                this.Total = scoreList.Count;
                // Ceiling division: 45 records with pageSize 20 give 2 full pages plus 1, so 3
                // pages.
                int totalpage = this.Total % pageSize == 0 ? this.Total / pageSize : this.Total / pageSize + 1;

                // A pageID past the last page is clamped to the last page. For example, pageID 7
                // with 3 pages skips 40 records and shows records 41 to 45. A pageID of 0 gives a
                // skip of -20, which Skip treats as zero.
                this.rptRecordList.DataSource = scoreList.Skip(((pageID > totalpage) ? totalpage - 1 : pageID - 1) * pageSize).Take(pageSize);
                this.rptRecordList.DataBind();
            }
        }
    }
}
