/*
 * Builds a category listing page: the subcategory list, commended products, brand filters, and a
 * paged, sorted product list. Page_Load takes the category from cID and binds the left-hand
 * categories first, which also sets categoryName. It then binds the commended products and the
 * product list, and sets the title. BindProductList reads the paging, sort and brand settings from
 * the query string and fills the public total field. GetBrandURL builds the brand filter links
 * from the current URL.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

using ElroVia.ControlTemplate;

namespace ElroVia.Product
{
    public partial class Category : Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// Public fields are read by the markup. total and brandID are set inside BindProductList.
        /// </summary>
        public int categoryID = 65;
        public int total = 0;
        public int pageID = 3;
        public string categoryName = null;
        public int commentTotal = 0;
        public int brandID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {  
                if (!string.IsNullOrEmpty(Request.QueryString["cID"]))
                    categoryID = Convert.ToInt32(Request.QueryString["cID"]);

                //绑定左栏分类
                BindCategoryList();

                ProductModule productModule = BizModule.CreateModule<ProductModule>();
                rptCommendProduct.DataSource = productModule.GetCategoryCommend(categoryID, pageID, 4, 2);
                rptCommendProduct.DataBind();

                BindProductList();

                //设置页面标题
                PageTitleMeta(this.Page, categoryID);
            }
        }

        public void BindProductList()
        {
            ProductModule productModule = BizModule.CreateModule<ProductModule>();
            // Defaults apply when the query values are absent: page 1, 12 items per page and sort
            // "10". Any value that is present but not numeric makes Convert throw.
            int currentPage = 1;
            int pageSize = 12;
            string sort = "10";

            if (!string.IsNullOrEmpty(Request.QueryString["pageID"]))
                currentPage = Convert.ToInt32(Request.QueryString["pageID"]);
            if (!string.IsNullOrEmpty(Request.QueryString["pageSize"]))
                pageSize = Convert.ToInt32(Request.QueryString["pageSize"]);
            if (!string.IsNullOrEmpty(Request.QueryString["sort"]))
                sort = Request.QueryString["sort"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["brandID"]))
                brandID = Convert.ToInt32(Request.QueryString["brandID"]);


            System.Collections.Generic.IList<ProductListItem> productList = productModule.GetCategoryProductList(categoryID);//获取根据分类获取产品列表

            // 筛选品牌
            CategoryModule categoryModule = BizModule.CreateModule<CategoryModule>();


            DataTable dt = categoryModule.GetReCommendBrandList(categoryID, 100);
            // The recommended brand table is used only when it has more than one row. Otherwise up
            // to five distinct brand ID/name pairs are taken from the category's own products.
            if (dt.Rows.Count > 1)
            {
                rptBrandList.DataSource = dt;
            }
            else
            {
                rptBrandList.DataSource = productList.Select(p => new { p.BrandID, p.BrandName }).Distinct().Take(5);
            }
            rptBrandList.DataBind();

            // 对产品集合进行处理
            productList = productModule.GetProductList(productList, currentPage, pageSize, out total, sort, brandID);

            pagePanel.InnerHtml = Dalravik.WebUI.ProductPicture.HtmlFenye(pageSize, currentPage, total, this.Request.Url.ToString());
            // The same paging markup is shown above and below the list.
            topPagePanel.InnerHtml = pagePanel.InnerHtml;

            rptCategoryProductList.DataSource = productList;
            rptCategoryProductList.DataBind();
        }

        public void BindCategoryList()
        {
            CategoryModule categoryModule = BizModule.CreateModule<CategoryModule>();
            IList<Dalravik.DB.Entity.Category> categoryList = categoryModule.GetCategoryChild(categoryID);
            // The first record is taken as the category itself, and only the records after it are
            // bound as subcategories. An empty result leaves the repeater unbound and categoryName
            // null.
            if (categoryList.Count > 0)
            {
                categoryName = categoryList[0].CategoryName;
                categoryList.RemoveAt(0);
                rptCategoryList.DataSource = categoryList;
                rptCategoryList.DataBind();
            }

        }

        public System.Data.DataTable BindComment()
        {
            ProductCommentModule cModule = BizModule.CreateModule<ProductCommentModule>();
            return cModule.GetProductComment(categoryID,pageID);
        }

        /// <summary>
        /// 获取品牌URL
        /// </summary>
        /// <param name="brandID"></param>
        /// <returns></returns>
        public string GetBrandURL(object brandID)
        {
            string result = Request.Url.ToString();
            // An existing brandID pair is swapped in place. Otherwise one is appended with '&' or
            // '?', depending on whether the URL already has a query. For example,
            // "list.aspx?cID=5&brandID=3" with brand 8 becomes "list.aspx?cID=5&brandID=8".
            if (Request.QueryString["brandID"] != null)
                result = result.Replace("brandID=" + Request.QueryString["brandID"].ToString(), "brandID=" + brandID.ToString());
            else if (result.LastIndexOf('?') != -1)
                result = result + "&brandID=" + brandID.ToString();
            else
                result = result + "?brandID=" + brandID.ToString();
            return result;
        }
    }
}
