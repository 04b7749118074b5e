/*
 * Lists one brand's products. On the first request Page_Load reads the paging values and the brand
 * ID from the query string. Only when bID is present does BindBrandList fetch the brand's
 * products, narrow them by category and fill brandName. It then binds one page of products to
 * rptBrandList, with the overall count returned into Total, and binds the categories left in the
 * list to rptCategory. GetLinkURL rebuilds the current URL with one query value set.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.DB.Entity;
using System.Collections.Generic;
using Dalravik.Framework.BizModule;

namespace ElroVia.Product
{
    public class BrandDetail: Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssCategory;
        protected Dalravik.WebUI.WebControl.HtmlResource cssProductList;
        protected Dalravik.WebUI.WebControl.HtmlResource jsProductList;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRequest;
        protected System.Web.UI.WebControls.Repeater rptCategory;
        protected System.Web.UI.WebControls.Repeater rptBrandList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip all of this; pageID and pageSize keep their defaults of 1 and 12 when
            // absent, and a non-numeric value makes Convert.ToInt32 throw.
            if (!IsPostBack)
            {
                if(Request.QueryString["pageID"] != null)
                {
                    pageID = System.Convert.ToInt32(Request.QueryString["pageID"]);
                }

                if(Request.QueryString["pageSize"] != null)
                {
                    pageSize = System.Convert.ToInt32(Request.QueryString["pageSize"]);
                }

                if(Request.QueryString["bID"] != null)
                {
                    brandID = System.Convert.ToInt32(Request.QueryString["bID"]);
                    BindBrandList(brandID);
                }
            }
        }

        private void BindBrandList(int brandID)
        {
            ProductModule module = BizModule.CreateModule<ProductModule>();

            IList<ProductListItem> pliList = module.GetBrandProduct(brandID);

            if (Request.QueryString["cid"] != null)
            {
                // A cid of 0 or below keeps every product of the brand; a positive cid keeps only
                // the products of that category.
                if (System.Convert.ToInt32(Request.QueryString["cid"]) > 0)
                {
                    pliList = pliList.Where(b => b.CategoryID == System.Convert.ToInt32(Request.QueryString["cid"])).ToList();
                }
            }

            if (pliList.Count > 0)
            {
                // The name is taken from the first product left after filtering, so it stays empty
                // when the brand or the chosen category has no products.
                this.brandName = pliList[0].BrandName;
            }

            string sortType = null;
            if (Request.QueryString["sort"] != null)
            {
                sortType = Request.QueryString["sort"].ToString();
            }

            this.rptBrandList.DataSource = module.GetProductList(pliList, pageID, pageSize, out Total, sortType);
            this.rptBrandList.DataBind();

            // Anonymous types compare by value, so Distinct drops repeated CategoryID and
            // CategoryName pairs; because pliList is already filtered, a positive cid leaves only
            // that one category here.
            this.rptCategory.DataSource = pliList.Select(c=>new {CategoryID=c.CategoryID,CategoryName=c.CategoryName }).Distinct();
            this.rptCategory.DataBind();
        }

        /// <summary>
        /// 获取带参数的跳转页
        /// </summary>
        /// <returns></returns>
        public string GetLinkURL(string urlKey, string value)
        {
            string requestURL = Request.Url.ToString();

            string strRequest = null;
            if (Request.QueryString[urlKey] != null)
                strRequest = Request.QueryString[urlKey].ToString();

            // Example: for a URL ending in '?bID=3&pageID=2', GetLinkURL("pageID", "5") swaps the
            // text 'pageID=2' for 'pageID=5'. For a key such as 'sort' that is absent, it appends
            // '&sort=value', or '?sort=value' when the URL has no '?'.
            if (!string.IsNullOrEmpty(strRequest))
                requestURL = requestURL.Replace(string.Format("{0}={1}", urlKey, strRequest), string.Format("{0}={1}", urlKey, value));
            else
                if (requestURL.LastIndexOf('?') != -1)
                    requestURL += string.Format("&{0}={1}", urlKey, value);
                else
                    requestURL += string.Format("?{0}={1}", urlKey, value);

            return requestURL;
        }

        public string brandName = "";
        public int Total = 0;

        public int pageID = 1;
        public int pageSize = 12;
        public int brandID = 0;
    }
}
