/*
 * Lists level-2 categories in two columns, each with its child categories nested beneath.
 * BindCategoryList loads all categories once into categoryList and splits the level-2 ones between
 * two repeaters. The ItemDataBound handlers then filter that same list by ParentID to fill each
 * row's inner repeater.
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
    public partial class CategoryList : PageBase
    {
        /// <summary>
        /// Shared between BindCategoryList and both ItemDataBound handlers; it must be filled
        /// before the outer repeaters are bound, because the handlers run during DataBind.
        /// </summary>
        IList<Category> categoryList=null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindCategoryList();
                 PageBase.PageTitleMeta(this.Page,"所有类别");
            }
        }
        void BindCategoryList()
        {
            CategoryModule module = BizModule.CreateModule<CategoryModule>();
            categoryList = module.GetCategorys();
            // The left column takes the first count / 2 and the right column the rest, so with 7
            // level-2 categories the left shows 3 and the right 4.
            int count = categoryList.Where(c => c.CategoryLevel == 2).Count();
            rptLeftList.DataSource = categoryList.Where(c => c.CategoryLevel == 2).Take(count / 2);
            rptLeftList.DataBind();
            rptRightList.DataSource = categoryList.Where(c => c.CategoryLevel == 2).Skip(count / 2);
            rptRightList.DataBind();
        }

        protected void rptRightList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows carry a Category DataItem, so header, footer and separator items are
            // skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Control ctrl = e.Item.FindControl("rptList");
                if (ctrl != null && ctrl is Repeater)
                {
                    Category cEntity = e.Item.DataItem as Category;
                    (ctrl as Repeater).DataSource = categoryList.Where(c => c.ParentID == cEntity.CategoryID);
                    (ctrl as Repeater).DataBind();
                }
            }
        }

        protected void rptLeftList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Control ctrl = e.Item.FindControl("rptList");
                if (ctrl != null && ctrl is Repeater)
                {
                    Category cEntity = e.Item.DataItem as Category;
                    (ctrl as Repeater).DataSource = categoryList.Where(c => c.ParentID == cEntity.CategoryID);
                    (ctrl as Repeater).DataBind();
                }
            }

        }
    }
}
