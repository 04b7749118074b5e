/*
 * Builds the storefront home page on the first, non-postback request by loading navigation
 * categories and brands, articles, image ads, brand and promotion blocks, category rankings and
 * recharge settings from business modules, then binding them to repeaters. Nested repeaters are
 * filled from their parents' ItemDataBound handlers, which read the page fields cNavList, pList,
 * dtCategoryRank and RImgList. These handlers run during the parent DataBind call, so each field
 * must be loaded before that bind. The public string helpers return ready-made HTML or JavaScript
 * fragments and read the same fields.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dalravik.WebUI.WebControl;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using System.Linq;
using System.Text;
using System.Web;
using Dalravik.Framework.Web;

namespace ElroVia
{
    public partial class Default : PageBase
    {
        protected HtmlResource HtmlResource4;
        protected Repeater rptCategoryNavig;
        protected Repeater rptBrandNavig;
        protected Repeater rptLeftBottomAD;
        protected Repeater rptGroupAD;
        protected Repeater rptPanicbuy;
        protected Repeater rptCategoryComment;
        protected Repeater rptBulletin;
        protected Repeater rptBuyInfo;
        protected Repeater rptCategoryRank;
        protected Repeater rptBrandList;
        /// <summary>
        /// Holds the navigation rows only while BindNavList binds; Page_Load clears it afterwards.
        /// </summary>
        private IList<CategoryNavig> cNavList;
        /// <summary>
        /// Holds the promoted products only while BindCategoryComment binds; Page_Load clears it
        /// afterwards.
        /// </summary>
        private IList<ProductListItem> pList;
        /// <summary>
        /// Holds the ranking rows read by both rank handlers; it must be loaded before
        /// rptCategoryRank binds.
        /// </summary>
        private DataTable dtCategoryRank = null;
        /// <summary>
        /// All image ads for the page, loaded once by GetAllImgAD; the group and left-bottom
        /// binders and BindCategoryImageAD read it without a null check.
        /// </summary>
        public IList<RecommendImages> RImgList = null;

        protected HtmlResource jsImgPlayer;
        /// <summary>
        /// After BindPanicBuy this holds the earliest start, or the earliest end once the start has
        /// passed.
        /// </summary>
        public DateTime startDate;
        /// <summary>
        /// Stays 1 while the promotion has not started and becomes 2 once it has, pairing with
        /// startDate.
        /// </summary>
        public int panicbuyType = 1;
        protected string RechartStatus { get; set; }

        protected HtmlResource jsRechargeOrder;

        /// <summary>
        /// Defaults to false and becomes true only when the promotion query returns rows.
        /// </summary>
        protected bool ShowPanicBuy { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything loads only on the first request; on a postback no repeater is rebound
            // here.
            if (!IsPostBack)
            {
                //导航分类及品牌
                BindNavList();
                // The nested navigation repeaters were already filled inside BindNavList's
                // DataBind calls, so the list is no longer needed.
                cNavList = null;

                //资讯信息: 商城资讯、商品采购信息、热门公告
                BindInformation();

                //图片广告:Flash轮显 、 分组尾随广告、首页活动购、右上广告、品牌专卖
                GetAllImgAD();

                //促销+折扣
                BindCategoryComment();
                // Both fields are released only after BindCategoryComment has finished all its
                // nested binds, which read them.
                pList = null;
                dtCategoryRank = null;

                //充值状态
                GetRechargeStatus();

                // 页面标题
                PageTitleMeta(this.Page, "佳禾网上超市");
            }
        }

        private void BindNavList()
        {
            // One query returns category rows (NavigType 0) and brand rows (NavigType 1) together,
            // and the two repeaters below split them.
            cNavList = BizModule.CreateModule<CategoryModule>().GetNavigList(0, 1);

            //分类
            rptCategoryNavig.DataSource = cNavList.Where(c=>c.NavigType == 0).Select(c=>new { c.CategoryID,c.CategoryName}).Distinct();
            rptCategoryNavig.DataBind();

            //品牌
            rptBrandNavig.DataSource = cNavList.Where(c=>c.NavigType == 1).Select(c => new { c.CategoryID, c.CategoryName }).Distinct();
            rptBrandNavig.DataBind();
        }

        protected void rptCategoryNavig_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The child repeater gets only the rows of the parent's category, filtered from
                // the same cNavList.
                Control ctl = e.Item.FindControl("rptList");
                if (ctl != null && ctl is Repeater)
                {
                    // Reads the ID back from the anonymous item's text, for example "{ CategoryID
                    // = 12, CategoryName = Fruit }" splits to "{ CategoryID = 12", then " 12",
                    // then "12". This only works while CategoryID stays the first property of the
                    // projection.
                    var categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                    (ctl as Repeater).DataSource = cNavList.Where(c=>c.NavigType == 0 && c.CategoryID == Convert.ToInt32(categoryID));
                    (ctl as Repeater).DataBind();
                }
            }
        }

        protected void rptBrandNavig_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Control ctl = e.Item.FindControl("rptList");
                if (ctl != null && ctl is Repeater)
                {
                    // Uses the same ID extraction as the category handler but keeps only brand
                    // rows (NavigType 1).
                    var categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                    (ctl as Repeater).DataSource = cNavList.Where(b=>b.NavigType == 1 && b.CategoryID == Convert.ToInt32(categoryID));
                    (ctl as Repeater).DataBind();
                }
            }
        }

        protected string SubTilteString(string title)
        {
            // A 20-character title becomes its first 13 characters plus "...", 16 in all; titles
            // of 13 or fewer come back unchanged, and a null title throws.
            if (title.Length > 13)
                return title.Substring(0, 13) + "...";
            return title;
        }

        /// <summary>
        /// 绑定资讯信息
        /// </summary>
        private void BindInformation()
        {
            // One ArticleModule instance serves both lists below.
            ArticleModule module = BizModule.CreateModule<ArticleModule>();

            rptBuyInfo.DataSource = module.GetInformationList(3);
            rptBuyInfo.DataBind();
            
            rptBulletin.DataSource = module.GetArticleList(1, 3);
            rptBulletin.DataBind();
        }

        public DataTable BindComment()
        {
            ProductCommentModule module = BizModule.CreateModule<ProductCommentModule>();
            // Returns the module's table as is; nothing on this page binds it here.
            return module.GetProductComment(0, 1);
        }

        /// <summary>
        /// 绑定图片广告
        /// </summary>
        public void GetAllImgAD()
        {
            CategoryModule module = BizModule.CreateModule<CategoryModule>();

            // Must run before the binders below, since BindGroupAD and BindLeftBottomAD query
            // RImgList directly.
            RImgList = module.GetCategoryADImg(1);

            BindGroupAD();

            BindLeftBottomAD();

            BindBrandList();

            BindPanicBuy();
        }

        /// <summary>
        /// 首页活动购块
        /// </summary>
        public void BindPanicBuy()
        {
            //首页活动购块
            DataSet ds = BizModule.CreateModule<ArticleModule>().GetHalfProduct(1);
            // The check covers only table 0, yet the code below also reads table 2, so the query
            // must return at least three tables whenever table 0 has rows.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowPanicBuy = true;
                    // Min runs over boxed values taken from the rows, which works because DateTime
                    // is comparable; the result is the earliest start across all rows.
                    startDate = (DateTime)ds.Tables[0].AsEnumerable().Min(p=>p["StartDate"]);
                    var edate = (DateTime)ds.Tables[0].AsEnumerable().Min(p => p["EndDate"]);
                    
                    // Only the first three promotion items by ListOrderID are shown.
                    rptPanicbuy.DataSource = ds.Tables[2].AsEnumerable().OrderBy(p => p["ListOrderID"]).Take(3);
                    rptPanicbuy.DataBind();

                    // Example: with an earliest start of 10:00, an earliest end of 18:00 and a
                    // current time of 12:00, startDate becomes 18:00 and panicbuyType becomes 2,
                    // so the page counts toward the end instead of the start.
                    if (startDate <= DateTime.Now)
                    {
                        startDate = edate;
                        panicbuyType = 2;
                    }
                }
            }
        }

        /// <summary>
        /// 注入Flash轮显JS
        /// </summary>
        /// <returns></returns>
        public string GetFlashAD()
        {
            if (RImgList != null)
            {
                // OrderByDescending is not ThenBy, so the final order is newest ShowDate first;
                // the stable sort keeps RankRate order only among equal dates.
                var flashImgAD = RImgList.Where(r => r.CategoryID == 0 && r.Type == 1 && r.ShowDate <= DateTime.Now).OrderBy(r => r.RankRate).OrderByDescending(r => r.ShowDate).ToList();
                // Counts distinct slots, and any value above zero means at least one visible slide
                // exists.
                var ids = flashImgAD.Select(r => r.RankRate).Distinct().Count();

                StringBuilder sb = new StringBuilder();

                if (ids > 0)
                {
                    sb.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    sb.Append("var photos31 = [ ");

                    // Walks every RankRate from the lowest to the highest, skipping missing
                    // values. For each it takes the first match, which is the newest ad for that
                    // slot. Example: rates 1, 1 and 3 give two slides, for slots 1 and 3.
                    for (var i = flashImgAD.Min(r => r.RankRate); i <= flashImgAD.Max(r => r.RankRate); i++)
                    {
                        var data = flashImgAD.Where(r => r.RankRate == i).ToList();
                        if (data.Count >= 1)
                        {
                            sb.AppendFormat("[\"{0}\",\"{1}\",\"{2}\"],", HttpUtility.JavaScriptStringEncode(data[0].ImgURL), HttpUtility.JavaScriptStringEncode(data[0].ImgTitle), HttpUtility.JavaScriptStringEncode(data[0].LinkURL));
                        }
                    }

                    // Drops the trailing comma left by the last array entry.
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append(" ];");

                    sb.Append("</script>");

                    sb.Append("<div id=\"focusViwer31\">");
                    // The static fallback image shows flashImgAD[0], the newest visible slide
                    // overall, inside the focusViwer31 container.
                    sb.AppendFormat("<a href=\"{0}\"><img alt=\"{1}\" src=\"{3}\" style=\"width: 573px; height: 180px; display: block; overflow:hidden; background: url({2}) no-repeat;\" /></a>"
                        ,HttpUtility.HtmlAttributeEncode(flashImgAD[0].LinkURL), HttpUtility.HtmlAttributeEncode(flashImgAD[0].ImgTitle), HttpUtility.HtmlAttributeEncode(flashImgAD[0].ImgURL), VirtualPathUtility.ToAbsolute("~/App_Themes/default/images/none.gif"));
                    sb.Append("</div>");

                    return sb.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// 绑定组图片广告
        /// </summary>
        public void BindGroupAD()
        {
            // Groups visible type-2 ads by RankRate, in ascending rate order, and keeps each
            // group's latest ShowDate.
            var list = RImgList.Where(r => r.Type == 2 && r.ShowDate <= DateTime.Now).OrderBy(r => r.RankRate)
                .GroupBy(r => r.RankRate, r => r, (g, p) => new { Rate = g, ShowDate = p.Max(s => s.ShowDate) })
                .ToList();

            IList<RecommendImages> r_list = new List<RecommendImages>();

            for (int i = 0; i < list.Count; i++)
            {
                // Looks up, for each group, the first ad with that rate and exact latest date.
                // Inserting at index i appends, so r_list ends up with one ad per rate, in rate
                // order.
                r_list.Insert(i, RImgList.Where(r => r.ShowDate == list[i].ShowDate && r.Type == 2 && r.RankRate == list[i].Rate).ToList()[0]);
            }

            rptGroupAD.DataSource = r_list;
            rptGroupAD.DataBind();
        }

        /// <summary>
        /// 绑定首页左下广告
        /// </summary>
        public void BindLeftBottomAD()
        {
            // RankRate 1 is left out here because BindRightTopImgAD shows that slot. The count
            // comes from the IndexLeftAD app setting, and int.Parse throws if that setting is
            // missing or not a number.
            rptLeftBottomAD.DataSource = RImgList.Where(r=>r.Type == 3 && r.CategoryID == 0 && r.ShowDate <= DateTime.Now && r.RankRate != 1).OrderBy(r=>r.RankRate).Take(int.Parse(ConfigurationManager.AppSettings["IndexLeftAD"]));
            rptLeftBottomAD.DataBind();
        }

        protected void rptGroupAD_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Each group ad gets its own slice of three type-4 ads, in RImgList order: item 0
                // gets entries 0-2 and item 1 gets entries 3-5.
                Control ctl = e.Item.FindControl("rptTextAD");
                if (ctl != null && ctl is Repeater)
                {
                    (ctl as Repeater).DataSource = RImgList.Where(c => c.Type == 4)
                        .Skip(e.Item.ItemIndex * 3).Take(3);
                    (ctl as Repeater).DataBind();
                }
            }
        }

        /// <summary>
        /// 右上广告
        /// </summary>
        public string BindRightTopImgAD()
        {
            if (RImgList != null)
            {
                // Takes only the newest visible type-3, category-0 ad in slot 1, the slot the
                // left-bottom list excludes.
                var indexRightTopAD = RImgList.Where(r => r.Type == 3 && r.CategoryID == 0 && r.ShowDate <= DateTime.Now && r.RankRate == 1).OrderByDescending(r => r.ShowDate).Take(1).ToList();
                if (indexRightTopAD.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendFormat("<a href=\"{0}\" title=\"{1}\" target=\"_blank\"> ", indexRightTopAD[0].LinkURL, indexRightTopAD[0].ImgTitle);
                    sb.AppendFormat("<img border=\"0\" src=\"{0}\" alt=\"{1}\" />", indexRightTopAD[0].ImgURL, indexRightTopAD[0].ImgTitle);
                    sb.Append("</a>");

                    return sb.ToString();
                }
            }

            return null;
        }

        public void BindBrandList()
        {
            // Binds the module's index brand list as returned.
            rptBrandList.DataSource = BizModule.CreateModule<BrandModule>().GetIndexBrandList();
            rptBrandList.DataBind();
        }

        private void BindCategoryComment()
        {
            //促销部分
            pList = BizModule.CreateModule<ProductModule>().GetIndexCategoryProduct();
            // Both repeaters use the same distinct category pairs, one for promoted products and
            // one for rankings.
            rptCategoryComment.DataSource = pList.Select(p => new { p.CategoryID, p.CategoryName }).Distinct();
            rptCategoryComment.DataBind();

            // Loaded before rptCategoryRank binds because its handler, and the nested rptRankList
            // handler, query this table.
            dtCategoryRank = BizModule.CreateModule<ProductModule>().GetIndexCategoryRank();
            rptCategoryRank.DataSource = pList.Select(p => new { p.CategoryID, p.CategoryName }).Distinct();
            rptCategoryRank.DataBind();
        }

        protected void rptCategoryComment_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Control ctl = e.Item.FindControl("rptList");
                if (ctl != null && ctl is Repeater)
                {
                    // Shows up to six products of the row's category, ordered by ListOrderID.
                    var categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                    (ctl as Repeater).DataSource = pList.Where(p => p.CategoryID == Convert.ToInt32(categoryID))
                                                  .OrderBy(p => p.ListOrderID).Take(6);
                    (ctl as Repeater).DataBind();
                }
            }
        }

        protected void rptCategoryRank_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                #region 二级分类层面
                var ctl = e.Item.FindControl("rptCategoryName");
                var categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                // Maps the top-level category to its sub-categories through CategoryID1 and
                // CategoryID2, ordered by OrderID. After Distinct it keeps at most three. This
                // query runs lazily, once for each repeater that binds it.
                var rptDataSource = dtCategoryRank.AsEnumerable().Where(p => Convert.ToInt32(p["CategoryID1"]) == Convert.ToInt32(categoryID))
                                               .OrderBy(p => p["OrderID"])
                                               .Select(p => new { CategoryID = p["CategoryID2"], CategoryName = p["CategoryName2"] }).Distinct().Take(3);
                // The same sub-category source feeds both the name tabs and the rank lists, so the
                // two stay aligned item for item.
                if (ctl != null && ctl is Repeater)
                {
                    (ctl as Repeater).DataSource = rptDataSource;
                    (ctl as Repeater).DataBind();
                }

                //嵌套的产品列表
                var ctlp = e.Item.FindControl("rptRankList");
                // Each rank-list item then binds its own products through
                // rptRankList_ItemDataBound.
                if (ctlp != null && ctlp is Repeater)
                {
                    (ctlp as Repeater).DataSource = rptDataSource;
                    (ctlp as Repeater).DataBind();
                }
                #endregion
            }
        }

        protected void rptRankList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Control ctl = e.Item.FindControl("rptList");
                if (ctl != null && ctl is Repeater)
                {
                    // Matches CategoryID2 by its string form against the extracted ID and keeps
                    // the eight best rows by RankRate.
                    var categoryID = e.Item.DataItem.ToString().Split(',')[0].Split('=')[1].Trim();
                    (ctl as Repeater).DataSource = dtCategoryRank.AsEnumerable().Where(p => p["CategoryID2"].ToString() == categoryID)
                                                 .OrderBy(p => p["RankRate"]).Take(8);
                    (ctl as Repeater).DataBind();
                }
            }
        }

        /// <summary>
        /// Item must be a DataRow, or the casts throw. Row is zero-based, so it prints as row + 1.
        /// </summary>
        public string BindCategoryRank(int row, object Item)
        {
            StringBuilder sb = new StringBuilder();
            // Rows 0 to 2 get the large layout with an 80-size picture, a "NO.n" label, a name cut
            // to 15 characters and the price. From row 3 on, each entry is one text line such as
            // "4." with the name cut to 13.
            if (row < 3)
            {
                sb.AppendFormat("<li style=\"height: 74px;\"><div class=\"list_order_img\"><img src=\"{6}\" alt=\"{2}{3}\" /></div><div class=\"list_order_no1\"><span class=\"food_num\">NO.{0}</span><br /><a href=\"Product/ProductDetail.aspx?productID={1}\" title=\"{2}{3}\" target=\"_blank\">{4}</a><br /><span class=\"red14\">￥{5} </span></div></li>", row + 1, ((System.Data.DataRow)Item)["ProductID"],
                    ((System.Data.DataRow)Item)["ProductName"], ((System.Data.DataRow)Item)["ProductDesc"], subString(((System.Data.DataRow)Item)["ProductName"].ToString(), 15), ((System.Data.DataRow)Item)["SalePrice"], ProductPicture.GetPicturePath(Convert.ToInt32(((System.Data.DataRow)Item)["ProductID"]), "1",ProductPicture.Size80(), ((System.Data.DataRow)Item)["Size80"]));
            }
            else
            {
                sb.AppendFormat("<li><span class=\"food_num\">{0}.</span> <a href=\"Product/ProductDetail.aspx?productID={1}\" title=\"{2}{3}\" target=\"_blank\">{4}</a> </li>", row + 1, ((System.Data.DataRow)Item)["ProductID"], ((System.Data.DataRow)Item)["ProductName"], ((System.Data.DataRow)Item)["ProductDesc"], subString(((System.Data.DataRow)Item)["ProductName"].ToString(), 13));
            }

            return sb.ToString();
        }

        public string BindCategoryImageAD(int categoryID)
        {
            // Picks the category's ad with the lowest RankRate, without the type or ShowDate
            // filters used elsewhere; with no match the method returns null.
            var indexCategoryAD = RImgList.Where(r => r.CategoryID == categoryID).OrderBy(r => r.RankRate).Take(1).ToList();
            if (indexCategoryAD.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendFormat("<a href=\"{0}\" title=\"{1}\">", indexCategoryAD[0].LinkURL, indexCategoryAD[0].ImgTitle);
                sb.AppendFormat("<img src=\"{0}\" width=\"185\" height=\"75\" alt=\"{1}\" class=\"top10advimg\" /></a>", indexCategoryAD[0].ImgURL, indexCategoryAD[0].ImgTitle);
                return sb.ToString();
            }
            else
                return null;
        }

        public string GetFriendLink(int size)
        {
            ArticleModule module = BizModule.CreateModule<ArticleModule>();
            IList<FriendLink> list = module.GetFriendLinkList(size);
            StringBuilder sb = new StringBuilder();

            // Every link, the last one included, is followed by a separator span.
            for (var i = 0; i < list.Count; i++)
            {
                sb.AppendFormat("<a href=\"{0}\" target=\"_blank\">{1}</a><span class=\"gray2\"> | </span>", list[i].LinkURL, list[i].LinkName);
            }

            return sb.ToString();
        }

        protected string GetRechargeProduct()
        {
            ProductModule module = BizModule.CreateModule<ProductModule>();
            IList<ProductListItem> list = module.GetRechargeProductList(551);
            StringBuilder sb = new StringBuilder();
            // Recharge products that share a price and spec collapse into one option, listed by
            // ascending price.
            var indexRecharge = list.Select(p => new { p.SalePrice, p.ProductSpec }).Distinct().OrderBy(p => p.SalePrice);
            foreach (var item in indexRecharge)
            {
                // The option whose spec is exactly "100" is preselected.
                sb.AppendFormat("<option value=\"{0}\"{2}>{1}</option>", item.SalePrice, item.ProductSpec, item.ProductSpec == "100" ? " selected" : "");
            }
            return sb.ToString();
        }

        protected string GetRechargeShow(int type)
        {
            // int.Parse throws if the ShowRecharge app setting is missing or not numeric.
            var rechargeCount = int.Parse(ConfigurationManager.AppSettings["ShowRecharge"]);

            // ConfigStatus holds its class and name in shared properties, so both must be set
            // before GetValue reads the value.
            ConfigStatus.ConfigClass = "VirtualOrder";
            ConfigStatus.ConfigName = "RechargeStatus";
            var showRecharge = ConfigStatus.GetValue();

            switch (type)
            {
                // Type 0 is the block shown when recharge is enabled: it is visible only when
                // ShowRecharge is 1 and the status is "Y", and hidden otherwise.
                case 0:
                    if (rechargeCount == 1 & showRecharge == "Y")
                        return "";
                    return "style=\"display: none;\"";
                // Type 1 is the exact opposite of type 0, so only one of the two blocks is
                // visible.
                case 1:
                    if (rechargeCount == 1 & showRecharge == "Y")
                        return "style=\"display: none;\"";
                    return "";
                // Any other type adds no style.
                default:
                    return "";
            }
        }

        protected void GetRechargeStatus()
        {
            // Reads the same VirtualOrder/RechargeStatus setting as GetRechargeShow and keeps it
            // in RechartStatus for the page.
            ConfigStatus.ConfigClass = "VirtualOrder";
            ConfigStatus.ConfigName = "RechargeStatus";
            RechartStatus = ConfigStatus.GetValue();
        }
    }
}
