/*
 * Builds a category channel page: commended products, one block per subcategory, a page title, and
 * helpers the markup can call. Page_Load reads the category from the cID query value, then binds
 * the commended repeater. Next, BindCategoryList loads the page's product list once into
 * productList. For each category block, rptCategoryCommend_ItemDataBound filters that shared list,
 * so the block handler relies on BindCategoryList having run first in the same request. The
 * navigation, recommendation and recently-browsed helpers use the same categoryID and pageID
 * fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

namespace ElroVia.Product
{
    public partial class Channel : Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// Defaults used when no cID is given. pageID is passed to every module call as the page
        /// identifier, and pageSize caps both the recommendation list and the products shown per
        /// block.
        /// </summary>
        public int categoryID = 1;
        public string categoryName = null;
        public int pageID = 2;
        private int pageSize = 4;
        private System.Collections.Generic.IList<ProductListItem> productList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["cID"] != null)
                    categoryID = Convert.ToInt32(Request.QueryString["cID"]);

                // 绑定推荐商品
                ProductModule productModule = BizModule.CreateModule<ProductModule>();
                this.rptCommendProduct.DataSource = productModule.GetCategoryCommend(categoryID, pageID, 6, 1);
                this.rptCommendProduct.DataBind();


                BindCategoryList();

                //设置页面标题
                CategoryModule categoryModule = BizModule.CreateModule<CategoryModule>();
                System.Collections.Generic.IList<Dalravik.DB.Entity.Category> category = categoryModule.GetCategoryInfo(categoryID);
                // The page name comes from the first record GetCategoryInfo returns. If no records
                // come back, categoryName stays null.
                if (category.Select(c => c.CategoryName).Count() > 0)
                    categoryName = category.Select(c => c.CategoryName).ToList()[0];

                PageTitleMeta(this.Page, categoryID);
            }
        }

        public DataTable BindNavigation()
        {
            CategoryModule categoryModule = BizModule.CreateModule<CategoryModule>();
            return categoryModule.GetNavigTable(categoryID, pageID, 0);
        }

        /// <summary>
        /// 获取导航上的分类
        /// </summary>
        /// <param name="categoryID"></param>
        /// <returns></returns>
        public DataTable GetNavigCategory(DataTable dt, int categoryID)
        {
            DataView dv = new DataView(dt);
            // A categoryID of 0 returns distinct rows over just the ID, order and name columns.
            // Any other value keeps only the rows for that one category.
            if (categoryID == 0)
                return dv.ToTable(true, new string[] { "CategoryID", "OrderID", "CategoryName" });
            else
            {
                dv.RowFilter = string.Format("CategoryID={0}", categoryID);
                return dv.ToTable();
            }
        }

        public IList<ProductListItem> GetRecommend()
        {
            ProductModule productModule = BizModule.CreateModule<ProductModule>();
            // Rows are sorted by ListOrderID in ascending order before they are returned.
            return productModule.GetCategoryCommend(categoryID, pageID, pageSize, 3).OrderBy(p => p.ListOrderID).ToList();
        }

        private void BindCategoryList()
        {
            ProductModule productModule = BizModule.CreateModule<ProductModule>();
            productList = productModule.GetPageShowCategory(pageID, categoryID);

            // Repeated ID/name pairs collapse into one block per category, because anonymous types
            // compare by value.
            rptCategoryCommend.DataSource = productList.Select(p => new { CategoryID = p.CategoryID, CategoryName = p.CategoryName }).Distinct().ToList();
            rptCategoryCommend.DataBind();
        }

        protected void rptCategoryCommend_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            string cateID = e.Item.DataItem.ToString();
            // The category ID is read back from the anonymous item's text. For example, "{
            // CategoryID = 12, CategoryName = Toys }" gives the text between the first '=' and the
            // first ',', which is " 12", and that is trimmed and parsed to 12.
            cateID = cateID.Substring(cateID.IndexOf('=') + 1, cateID.IndexOf(',') - cateID.IndexOf('=') - 1);
            Repeater rptCommendInfo = (Repeater)e.Item.FindControl("rptCommendInfo");
            var productShow = productList.Where(p => p.CategoryID == int.Parse(cateID.Trim())).ToList();
            // Each block shows at most pageSize (4) products, taken in the order productList holds
            // them.
            rptCommendInfo.DataSource = productShow.Take(pageSize);
            rptCommendInfo.DataBind();
        }

        /// <summary>
        /// Returns null and sets productIDs to null when the Browse cookie is absent or empty. The
        /// caller has to check for null.
        /// </summary>
        public IList<ProductListItem> BindBrowseProduct(out string[] productIDs)
        {
            ProductModule productModule = BizModule.CreateModule<ProductModule>();

            productIDs = null;
            if (Request.Cookies["Browse"] != null)
            {
                string browseInfo = HttpUtility.UrlDecode(Request.Cookies["Browse"].Value);
                if (!string.IsNullOrEmpty(browseInfo))
                {
                    // The text from the last comma onward is dropped before splitting, and only
                    // the first ten IDs are kept. For example, "3,7,9," becomes ["3","7","9"].
                    browseInfo = browseInfo.Remove(browseInfo.LastIndexOf(','));
                    productIDs = browseInfo.Split(',');
                    productIDs = productIDs.Take(10).ToArray();
                    return productModule.GetBrowseProduct(productIDs);
                }
            }
            return null;
        }
    }
}
