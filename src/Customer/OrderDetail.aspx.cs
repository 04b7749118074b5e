/*
 * Shows one order to the member who placed it. Page_Load loads the order tables and promotions,
 * checks that the order belongs to the current member and binds the product rows; otherwise it
 * sends the visitor back. The markup then calls GetProductName and GetPromotionPrice for each row,
 * and GetPromotionPrice relies on opList having been loaded here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using Dalravik.DB;
using Dalravik.DB.Entity;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;


namespace ElroVia.Customer
{
    public partial class OrderDetail : PageBase
    {
        public System.Data.DataSet dsOrderDetail = null;
        public IList<OrderPromotion> opList = null;
        /// <summary>
        /// Defaults to a normal sale, and is replaced by the first product row's SaleType when
        /// there is one.
        /// </summary>
        public byte saleType = (byte)EnumUtils.SaleType.Normal;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                base.IsLogin();
                if (Request.QueryString["oid"] != null)
                {
                    OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                    // Convert.ToInt32 throws on a non-numeric oid.
                    this.dsOrderDetail = orderModule.GetOrderDetail(Convert.ToInt32(Request.QueryString["oid"]));
                    this.opList = orderModule.GetOrderPromotion(Convert.ToInt32(Request.QueryString["oid"]));
                    // The table-count test comes first so Rows[0] is read only when a table
                    // exists. An empty first table still makes Rows[0] throw.
                    if (dsOrderDetail.Tables.Count > 0 && Convert.ToInt32(dsOrderDetail.Tables[0].Rows[0]["OrderUser"]) == MemberTicket.Current.UserID)
                    {
                        // The cast below requires SaleType to be stored as a byte value.
                        if (dsOrderDetail.Tables[1].Rows.Count > 0)
                            this.saleType = (byte)dsOrderDetail.Tables[1].Rows[0]["SaleType"];
                        rptProductList.DataSource = dsOrderDetail.Tables[1];
                        rptProductList.DataBind();
                    }
                    else
                        Response.Redirect(Request.UrlReferrer == null ? VirtualPathUtility.ToAbsolute("~/") : Request.UrlReferrer.ToString());
                }
                else
                    Response.Redirect(Request.UrlReferrer == null ? VirtualPathUtility.ToAbsolute("~/") : Request.UrlReferrer.ToString());
            }
        }

        /// <summary>
        /// Normal items link to their product page; gifts show as a plain heading.
        /// </summary>
        public string GetProductName(DataRowView dr)
        {
            StringBuilder sb = new StringBuilder();

            if ((bool)dr["IsGift"] == false)
                sb.AppendFormat(@"<A class=""newFont"" title=""{0}"" href=""../Product/ProductDetail.aspx?productid={1}"" target=""_blank"" >{2}</A>", dr["ProductName"], dr["ProductID"], dr["ProductName"]);
            else
                sb.AppendFormat(@"<H4>{0}</H4>", dr["ProductName"]);

            return sb.ToString();
        }

        /// <summary>
        /// Returns two table cells, the price text and the line total. It matches the order line to
        /// a promotion whose PromotionID equals the row's ProductID.
        /// </summary>
        public string GetPromotionPrice(DataRowView dr)
        {
            StringBuilder sb = new StringBuilder();

            OrderPromotion p = opList.FirstOrDefault(p1 => p1.PromotionID == (int)dr["ProductID"]);

            sb.Append(@"<td class=""alignCenter"">");
            // The cells form a format string, and {0} and {1} are filled in by whichever branch
            // returns.
            sb.Append("{0}");
            sb.Append(@"</td>");
            sb.Append(@"<td class=""alignCenter"">");
            sb.Append("￥{1}");
            sb.Append(@"</td>");

            if (p != null)
            {
                decimal _total = new decimal(0);

                string _content = "￥" + p.PromotionAmount.ToString();

                int _num = Convert.ToInt32(dr["Quantity"]);
                // With PromotionQuantity 2, PromotionAmount 10, Quantity 5 and UnitPrice 30, the
                // total is 2×10 + 3×30 = 110, and both prices are listed. At Quantity 2 or less,
                // every unit uses the promotion amount.
                if (_num > p.PromotionQuantity)
                {
                    _total = p.PromotionQuantity * p.PromotionAmount + (_num - p.PromotionQuantity) * Convert.ToDecimal(dr["UnitPrice"]);
                    _content = "促销价:" + _content + "X" + p.PromotionQuantity.ToString() + "<br/>原　价:￥" + dr["UnitPrice"].ToString() + "X" + (Convert.ToInt32(dr["Quantity"]) - p.PromotionQuantity);
                }
                else
                    _total = _num * p.PromotionAmount;

                return string.Format(sb.ToString(), _content, _total);
            }
            else
            {
                // Without a promotion, a product bought through a group purchase shows a text
                // label after the currency sign instead of the stored Amount. This lookup runs
                // once per row.
                var _proIds = BizModule.CreateModule<GroupPurchaseModule>().GetGroupProductID((int)dr["OrderID"]);
                if (_proIds.Contains((int)dr["ProductID"]))
                    return string.Format(sb.ToString(), "￥" + dr["UnitPrice"], "团购网站付款");
                else
                    return string.Format(sb.ToString(), "￥" + dr["UnitPrice"], dr["Amount"]);
            }
        }


    }
}
