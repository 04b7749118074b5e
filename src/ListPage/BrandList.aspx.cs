/*
 * Builds a brand index page. On first load it fetches all brands once and binds their distinct
 * initial letters to a letter bar. It also splits those letters across two column repeaters: the
 * first ten go left and the rest go right. Each column's ItemDataBound handler fills a nested
 * repeater with the brands for its letter, reading the brandList field that BindBrandList set just
 * before calling DataBind.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.Web;
using System.Security.Cryptography;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using System.Linq;

namespace ElroVia.ListPage
{
    public partial class BrandList : PageBase
    {
        /// <summary>
        /// Filled by BindBrandList and read by both ItemDataBound handlers; it is only set on the
        /// first, non-postback load, since nothing else assigns it.
        /// </summary>
        private IList<Brand> brandList = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                BindBrandList();
                PageTitleMeta(Page, "所有品牌列表");
            }
        }
        public void BindBrandList()
        {
            BrandModule brandModule = BizModule.CreateModule<BrandModule>();
            brandList = brandModule.GetBrandList();
            // Anonymous types compare by property value, so Distinct leaves one { Letter } item
            // per letter: brands lettered B, A, A, C give A, B, C.
            rptLetterList.DataSource = brandList.OrderBy(b => b.Letter).Select(b =>new { Letter =b.Letter}).Distinct();
            rptLetterList.DataBind();

            // Same ordered distinct letters as the letter bar; Take(10) here and Skip(10) below
            // split them so each letter lands in exactly one column.
            rptBrandLeftList.DataSource = brandList.OrderBy(b => b.Letter).Select(b => new { Letter = b.Letter }).Distinct().Take(10);
            rptBrandLeftList.DataBind();

            rptBrandRightList.DataSource = brandList.OrderBy(b => b.Letter).Select(b => new { Letter = b.Letter }).Distinct().Skip(10);
            rptBrandRightList.DataBind();
            

        }

        protected void rptBrandLeftList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //通过repeater的ItemDataBound事件，来实现repeater嵌套
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Control rptList = e.Item.FindControl("rptList");
                if (rptList != null)
                {
                    if (rptList is Repeater)
                    {
                        // The data item is the anonymous { Letter } object, whose ToString yields
                        // text like "{ Letter = A }"; splitting on '=' gives " A }", and removing
                        // the brace and trimming leaves "A".
                        string Letter = e.Item.DataItem.ToString().Split('=')[1].Replace("}",string.Empty).Trim();
                        (rptList as Repeater).DataSource = brandList.Where(b => b.Letter == Letter);
                        (rptList as Repeater).DataBind();
                    }
                }
            }
        }
        protected void rptBrandRightList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //通过repeater的ItemDataBound事件，来实现repeater嵌套
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Control rptList = e.Item.FindControl("rptList");
                if (rptList != null)
                {
                    if (rptList is Repeater)
                    {
                        string Letter = e.Item.DataItem.ToString().Split('=')[1].Replace("}", string.Empty).Trim();
                        (rptList as Repeater).DataSource = brandList.Where(b => b.Letter == Letter);
                        (rptList as Repeater).DataBind();
                    }
                }
            }
        }
    }
}
