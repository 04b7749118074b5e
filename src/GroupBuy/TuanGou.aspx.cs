/*
 * Shows a group-buy deal and its related list for the visitor's area. On the first load it reads
 * GroupID from the query string (0 when absent) and asks GroupBuyModule for the deal in the area
 * from the UserArea cookie. When area 2 gives nothing, it retries with area 0. If no GroupID was
 * requested, the ID of the deal found feeds the list query. Every load then sets the master page's
 * navigation and redirects to the site root when no deal is held.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using ElroVia.Users;

namespace ElroVia.GroupBuy
{
    public class TuanGou : Dalravik.WebUI.PageBase
    {
        public Dalravik.DB.Entity.GroupBuy gbEntity = null;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource2;
        protected Dalravik.WebUI.WebControl.HtmlResource jsAdd;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource3;
        protected System.Web.UI.WebControls.Repeater rptGroupList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int groupID = 0;
                int area = UserArea.Current.AreaID;
                if (Request.QueryString["GroupID"] != null)
                    groupID = Convert.ToInt32(Request.QueryString["GroupID"].Trim());

                GroupBuyModule gbMgm = BizModule.CreateModule<GroupBuyModule>();
                gbEntity = gbMgm.GetGroupBuy(groupID, area);
                // Only area 2 falls back. A miss in any other area leaves gbEntity null and
                // triggers the redirect below.
                if (gbEntity == null && area == 2)
                {
                    area = 0;
                    gbEntity = gbMgm.GetGroupBuy(groupID, area);
                }

                // With no GroupID requested, the list is keyed on the deal the module returned, so
                // the deal and the list come from the same group.
                if (groupID == 0 && gbEntity != null)
                    groupID = gbEntity.GroupID;
                    
                rptGroupList.DataSource = gbMgm.GetGroupBuyList(groupID, area);
                rptGroupList.DataBind();
            }

            Master.NavPage = "tuan";
            if (gbEntity == null)
                Response.Redirect(System.Web.VirtualPathUtility.ToAbsolute("~/"));
        }

        /// <summary>
        /// Returns up to five products from the deal's category, leaving out the deal's own
        /// product. Needs gbEntity to be set.
        /// </summary>
        public IList<ProductListItem> GetRecommend()
        {
            return BizModule.CreateModule<ProductModule>().GetSameCategoryProduct(gbEntity.CategoryID, 5, gbEntity.ProductID);
        }

        /// <summary>
        /// Hides the base Master so NavPage can be set without a cast. Throws if the master page is
        /// not of type Main.
        /// </summary>
        public new Main Master
        {
            get { return (Main)base.Master; }
        }

    }
}
