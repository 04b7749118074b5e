/*
 * Shows the friend links on first load, split by logo: links whose Logo is exactly an empty string
 * go to the text repeater rptLinks, and all others go to the image repeater rptLinkImg. Both lists
 * come from a single GetFriendLinkList call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// 链接页面
    /// </summary>
    public partial class Links : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                ArticleModule module = BizModule.CreateModule<ArticleModule>();
                IList<FriendLink> linklist = module.GetFriendLinkList(0);
                rptLinks.DataSource = linklist.Where(l => l.Logo == "");
                rptLinks.DataBind();
                rptLinkImg.DataSource = linklist.Where(l => l.Logo != "");
                rptLinkImg.DataBind();
            }
        }
    }
}
