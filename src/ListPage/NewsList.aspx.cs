/*
 * Binds one page of articles on first load, reading the page number from pageID and the list kind
 * from cid in the query string. GetCategoryList and GetInformationList both fill Total through an
 * out parameter, using the pageID and pageSize fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
namespace ElroVia.ListPage
{
    /// <summary>
    /// 新闻列表
    /// </summary>
    public partial class NewsList : PageBase
    {
        /// <summary>
        /// 总列表页面数量
        /// </summary>
        public int Total = 0;
        /// <summary>
        ///文章页面，默认为第一页
        /// </summary>
        public int pageID = 1;
        /// <summary>
        /// /每页文章信息数量,默认为20
        /// </summary>
        public int pageSize = 20;

        public int categoryID = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["pageID"] != null)
                {
                    if (!int.TryParse(Request.QueryString["pageID"], out pageID))
                        pageID = 1;
                }
                // Without a cid parameter neither repeater is bound and the title is not set.
                if (Request.QueryString["cid"] != null)
                {
                    ArticleModule module = BizModule.CreateModule<ArticleModule>();
                    if (!int.TryParse(Request.QueryString["cid"], out categoryID))
                        categoryID = 1;
                    // Only cid 1 shows news announcements; any other number selects the
                    // information list, which takes no category ID. A non-numeric cid such as
                    // "abc" parses as 1 and shows news.
                    if (categoryID == 1)
                    {
                        rptNewsList.DataSource = module.GetCategoryList(categoryID, pageID, pageSize, out  Total);
                        rptNewsList.DataBind();
                        PageBase.PageTitleMeta(this.Page,"新闻公告");
                    }
                    else
                    {
                        rptInformation.DataSource = module.GetInformationList(pageID, pageSize, out  Total);
                        rptInformation.DataBind();
                        PageBase.PageTitleMeta(this.Page,"资讯导购");
                    }
                }
            }
        }
    }
}
