/*
 * Lists products with their point score one page at a time. The page number and page size come
 * from the query string, and the size defaults to the hidPageSize value. ProductModule returns
 * that page together with the total row count. The rows are projected and bound to
 * rptProductPoint, and pager HTML is placed in topPagePanel. PanelY or PanelN is then shown
 * depending on whether the current member is the anonymous user. GetString is a public truncation
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI.WebControl;
using Dalravik.WebUI;
using Dalravik.Framework.Member;
using System.Data;
using System.Web.UI.HtmlControls;

namespace ElroVia.Product
{
    public partial class ProductPoint : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            int pageID = 1;
            // hidPageSize must hold a number, because Convert.ToInt32 throws on empty or
            // non-numeric text even when the query string supplies a size.
            int pageSize = Convert.ToInt32(hidPageSize.Value);
            if (!String.IsNullOrEmpty(Request.QueryString["pageID"]))
                pageID = Convert.ToInt32(Request.QueryString["pageID"]);

            if (!String.IsNullOrEmpty(Request.QueryString["pageSize"]))
                pageSize = Convert.ToInt32(Request.QueryString["pageSize"]);

            ProductModule module = BizModule.CreateModule<ProductModule>();
            int total = 0;
            // total receives the row count across all pages, which the pager needs to work out the
            // page count.
            DataSet ds = module.GetProductPointList(pageID, pageSize, out total);

            var list = from p in ds.Tables[0].AsEnumerable()
                       select new
                       {
                           ProductID = p["ProductID"],
                           ProductName = p["ProductName"],
                           MarketPrice = p["MarketPrice"],
                           Size220 = p["Size220"],
                           ProductDesc = p["ProductDesc"],
                           Score = p["Score"]
                       };

            // The current URL is passed so that the generated page links can keep the rest of the
            // query string.
            topPagePanel.InnerHtml = ProductPicture.HtmlFenye(pageSize, pageID, total, Request.Url.ToString());


            rptProductPoint.DataSource = list;
            rptProductPoint.DataBind();

            // A member counts as signed in whenever the ticket's user name differs from the fixed
            // anonymous user name.
            if (Dalravik.Framework.Member.MemberTicket.Current.UserName != "匿名用户")
            {
                PanelY.Visible = true;
                PanelN.Visible = false;
            }
            else
            {
                PanelY.Visible = false;
                PanelN.Visible = true;
            }

        }
        /// <summary>
        /// Keeps the first count characters; for example, ("abcdef", 4) returns "abcd", and a
        /// string of count characters or fewer is returned unchanged. A null str throws.
        /// </summary>
        public string GetString(string str, int count)
        {
            if (str.Length > count)
            {
                return str.Remove(count);
            }
            return str;
        }



    }
}
