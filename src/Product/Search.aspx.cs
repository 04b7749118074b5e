/*
 * Product search results page. On first load it reads keyword, brand, category, in-result keyword,
 * paging and sort values from the query string. It fetches matching products once and filters them
 * in memory. From that one list it binds the paged result grid, per-category counts and two brand
 * lists, the first eight and the rest. Helper methods called from markup build filter links that
 * rewrite one query value and render the current filters as breadcrumbs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
using System.Web.Script.Serialization;

namespace ElroVia.Product
{
    public partial class Search : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssCategory;
        protected Dalravik.WebUI.WebControl.HtmlResource cssProductList;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRequest;
        protected Dalravik.WebUI.WebControl.HtmlResource jsProductList;
        protected System.Web.UI.WebControls.Repeater rptCategoryList;
        protected System.Web.UI.WebControls.Repeater rptBrandList;
        protected System.Web.UI.WebControls.Repeater rptBrandMore;
        protected System.Web.UI.HtmlControls.HtmlGenericControl topPagePanel;
        protected System.Web.UI.WebControls.Repeater rptSearchList;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagePanel;

        /// <summary>
        /// Filled by GetProductList with the number of matches before paging; the pager uses it to
        /// work out page links.
        /// </summary>
        public int total = 0;
        public string categoryName = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on first load keeps postbacks from re-running the search.
            if (!IsPostBack)
            {
                BindSearchList();
                Page.Title="商品搜索列表页面_后玛特网上超市_Dalravik";
            }
        }

        /// <summary>
        /// 绑定搜索列表
        /// </summary>
        private void BindSearchList()
        {
            // Defaults used when the matching query value is absent: page 1, 12 per page, no sort,
            // no brand or category, and a top count of 200 handed to the search.
            int pageIndex = 1;//第几页
            int pageSize = 12;//每页记录数
            string Sort = "";
            int brandID = 0;
            string[] keyword= null;
            int categoryID = 0;
            int topNum = 200;
            string inKeyword =null;
            if (Request.QueryString["keyword"] != null)
            {
                //把全角转化成半角
                keyword = SBCToDBC(Request.QueryString["keyword"].Trim()).Split(new char[] { ' ' });
                // Keywords split on spaces; only when there is no space at all are commas used
                // instead. So "milk tea" and "milk,tea" both give ["milk","tea"], but "milk, tea"
                // gives ["milk,","tea"]. Full-width spaces were turned into ASCII spaces first, so
                // they also count as separators.
                if (SBCToDBC(Request.QueryString["keyword"].Trim()).IndexOf(' ') == -1)
                {
                    keyword = SBCToDBC(Request.QueryString["keyword"].Trim()).Split(new char[] { ',' });
                }

            }
            else
            {
                // No keyword means no search; Response.Redirect ends the response here, so the
                // code below does not run.
                Response.Redirect(VirtualPathUtility.ToAbsolute("~/"));//跳转到首页
            }
            if (Request.QueryString["brandID"] != null)
            {
                // Non-numeric brandID, categoryID, pageID or pageSize values make Convert.ToInt32
                // throw.
                brandID = Convert.ToInt32(Request.QueryString["brandID"]);
            }
            if (Request.QueryString["categoryID"] != null)
            {
                categoryID = Convert.ToInt32(Request.QueryString["categoryID"]);
            }
            if (Request.QueryString["inKeyword"] != null)
            {
                inKeyword = Request.QueryString["inKeyword"].Trim().ToString();
            }
            if (Request.QueryString["pageID"] != null)
            {
                pageIndex = Convert.ToInt32(Request.QueryString["pageID"]);
            }
            if (Request.QueryString["pageSize"] != null)
            {
                pageSize = Convert.ToInt32(Request.QueryString["pageSize"]);
            }
            if (Request.QueryString["sort"] != null)
            {
                Sort = Request.QueryString["sort"].ToString();
            }
            var productService = BizModule.CreateModule<ProductModule>();
            var productList=productService.GetSearchProduct(keyword, topNum, categoryID,brandID);//查询

            // In-result search narrows the fetched list in memory with case-sensitive substring
            // matches on name, keyword or description.
            if (!string.IsNullOrEmpty(inKeyword))//结果中搜索
            {
                productList = productList.Where(p => p.ProductName.Contains(inKeyword) || p.KeyWord.Contains(inKeyword) ||p.ProductDesc.Contains(inKeyword)).ToList();
            }
            // Paging and sorting happen over the in-memory list; total receives the unpaged count.
            this.rptSearchList.DataSource = productService.GetProductList(productList, pageIndex, pageSize, out total, Sort ,brandID);
            this.rptSearchList.DataBind();
            // Category counts are grouped from the list before the brand narrowing below, so they
            // cover every brand in the results.
            this.rptCategoryList.DataSource = productList.GroupBy(c => new { c.CategoryID, c.CategoryName }).Select(list => new
            {
                CategoryID = list.Key.CategoryID,
                CategoryName = list.Key.CategoryName,
                Num = list.Count()
            }).ToList();
            this.rptCategoryList.DataBind();
            // Narrowing by brand happens only after the category list is bound, so only the brand
            // lists see it.
            if (brandID != 0)
            {
                productList = productList.Where(p => p.BrandID == brandID).ToList();
            }
            // Brands are grouped by id and name with a product count each, in order of first
            // appearance after sorting by category. The first eight go here and the rest to the
            // more-brands list, e.g. 11 brands split 8 and 3.
            this.rptBrandList.DataSource = productList.OrderBy(b => b.CategoryID).GroupBy(b => new
               { BrandID = b.BrandID, BrandName = b.BrandName }).Select(newGroup => new
               {
                   RouteName = newGroup.Key.BrandName,
                   Value = newGroup.Key.BrandID,
                   Num = newGroup.Count()
               }).Take(8).ToList();
            this.rptBrandList.DataBind();
            this.rptBrandMore.DataSource = productList.OrderBy(b => b.CategoryID).GroupBy(b => new
               { BrandID = b.BrandID, BrandName = b.BrandName }).Select(newGroup => new
               {
                   RouteName = newGroup.Key.BrandName,
                   Value = newGroup.Key.BrandID,
                   Num = newGroup.Count()
               }).Skip(8).ToList();
            this.rptBrandMore.DataBind();
            // The same pager HTML is rendered above and below the results.
            topPagePanel.InnerHtml = ProductPicture.HtmlFenye(pageSize, pageIndex, total, Request.Url.ToString());
            pagePanel.InnerHtml = ProductPicture.HtmlFenye(pageSize, pageIndex, total, Request.Url.ToString());
        }

        /// <summary>
        /// Returns the current absolute URL with one query value changed. If the key already has a
        /// value, the text key=old is replaced with key=new, e.g. ...?keyword=tea&amp;categoryID=5
        /// with ("categoryID","3") gives ...&amp;categoryID=3. Otherwise the pair is appended with
        /// &amp; or ?, depending on whether the URL already has a query.
        /// </summary>
        public string GetLinkURL(string urlKey, string value)
        {
            string url = Request.Url.AbsoluteUri;
            string originValue = null;
            if (Request.QueryString[urlKey] != null)
            {
                originValue = Request.QueryString[urlKey].ToString();
            }
            if (!string.IsNullOrEmpty(originValue))
            {
                url = url.Replace(string.Format("{0}={1}", urlKey, originValue), string.Format("{0}={1}", urlKey, value));
            }
            else
            {
                if (url.LastIndexOf('?') != -1)
                {
                    url += string.Format("&{0}={1}", urlKey, value);
                }
                else
                {
                    url += string.Format("?{0}={1}", urlKey, value);
                }
            }
            return url;
        }
        /// <summary>
        /// 显示搜索条件
        /// </summary>
        public string WriteSearchWhere()
        {
            StringBuilder sb = new StringBuilder();
            // Keys are walked in query-string order, so the breadcrumbs follow the order of values
            // in the URL.
            int len = Request.QueryString.Count;
            for (int i = 0; i < len; i++)
            {
                switch (Request.QueryString.AllKeys[i])
                {
                    case "BrandID":
                        // A brand crumb appears only for a positive id that the brand module
                        // finds; its link resets the brand to 0.
                        if (Convert.ToInt32(Request.QueryString["BrandID"]) > 0)
                        {
                            var brandService = BizModule.CreateModule<BrandModule>();
                            var brandInfo = brandService.GetBrandInfo(Convert.ToInt32(Request.QueryString["BrandID"]));
                            if (brandInfo.Count > 0)
                            {
                                sb.Append(string.Format("<span>></span><em>{0}</em><a class=\"img\" href=\"{1}\" cmImpressionSent=\"1\"></a>",
                               brandInfo[0].BrandName, GetLinkURL("BrandID", "0")));
                            }
                        }
                        break;
                    case "categoryID":
                        var categoryService = BizModule.CreateModule<CategoryModule>();
                        var categoryParent = categoryService.GetCategoryParent(Convert.ToInt32(Request.QueryString["categoryID"]));
                        // One crumb for each category entry the module returns, each linking to
                        // the same search with categoryID set to that entry's ParentID.
                        for (int j = 0; j < categoryParent.Count; j++)
                        {
                            sb.Append(string.Format("<span>></span><em>{0}</em><a class=\"img\" href=\"{1}\" cmImpressionSent=\"1\"></a>",
                                categoryParent[j].CategoryName, GetLinkURL("categoryID", categoryParent[j].ParentID.ToString())));
                        }
                        break;
                    default:
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input"></param>
        public string SBCToDBC(string input)
        {
            // Converts full-width characters to their ASCII forms in a copy of the input. U+3000
            // (12288), the ideographic space, becomes a plain space. U+FF01..U+FF5E shift down by
            // 0xFEE0 (65248), e.g. full-width Ａ (65313) becomes A (65). All other characters pass
            // through unchanged.
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                {
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string (c);
        }
    }
}
