/*
 * Lists the signed-in member's orders one page at a time. On the first request only, BindOrder
 * reads paging and filter values from the query string and loads the user's orders, using the Name
 * value when queryType is 1. It projects each row with delivery added to the total, optionally
 * keeps only the last three months, and filters by queryType. It then binds one page of pageSize
 * rows and leaves the filtered count in Total.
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
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;
using Dalravik.Framework.Web;
using Dalravik.Framework.BizModule;

namespace ElroVia.Customer
{
    public partial class OrderList : PageBase
    {
        /// <summary>
        /// Number of orders left after all filters, not just those shown on the current page.
        /// </summary>
        public int Total = 0;
        public int pageID = 1;
        public int pageSize = 20;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                IsLogin();//是否登陆 
                BindOrder(MemberTicket.Current.UserID);                           
            }
        }

        #region BindOrder
        /// <summary>
        /// 绑定订单信息
        /// </summary>
        private void BindOrder(Int32 userID)
        {
            DataTable dt;
            #region 参数
            String pName = null;
            int queryType = 0;
            // 11 is the default and keeps only orders placed within the last three months; any
            // other Type value keeps orders of all dates.
            int type = 11;

            if (Request.QueryString["pageID"] != null)
            {
                pageID = Convert.ToInt32(Request.QueryString["pageID"]);
            }
            if (Request.QueryString["Name"] != null)
            {
                pName = Request.QueryString["Name"].ToString();
            }
            if (Request.QueryString["queryType"] != null)
            {
                queryType = Convert.ToInt32(Request.QueryString["queryType"]);
            }
            if (Request.QueryString["Type"] != null)
            {
                type = Convert.ToInt32(Request.QueryString["Type"]);
            }
            #endregion
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            if (queryType == 1)
            {
                //条件查询
                dt = orderModule.GetUserOrder(userID, pName);
            }
            else
            {
                dt = orderModule.GetUserOrder(userID);
            }

            // TotalAmount here is the row's TotalAmount plus DeliverAmount, and both columns are
            // cast directly to decimal.
            var pageOrder = dt.AsEnumerable()
                .Select(o => new
                {
                    OrderID = o["OrderID"],
                    OrderTime = o["OrderTime"],
                    TotalAmount = (decimal)o["TotalAmount"] + (decimal)o["DeliverAmount"],
                    OrderStatusName = o["OrderStatusName"],
                    PaymentStatus = o["PaymentStatus"],
                    OrderStatus = o["OrderStatus"],
                    OrderTypeName = o["OrderTypeName"],
                    PayAmount = o["PayAmount"],
                    OrderType = o["OrderType"]
                }).ToList();
            if (type == 11)
            {
                //最近订单
                pageOrder = pageOrder.Where(o => Convert.ToDateTime(o.OrderTime) > DateTime.Now.AddMonths(-3)).ToList();
            }

            //筛选
            switch (queryType)
            {
                case 1:// 条件查询
                    // Anonymous types compare by property values, so Distinct drops only rows that
                    // are identical in every projected field.
                    pageOrder = pageOrder.Distinct().ToList();
                    break;
                case 2://按订单号
                    pageOrder = pageOrder.Where(o => (int)o.OrderID == int.Parse(pName)).ToList();
                    break;
            }
            Total = pageOrder.Count();
            //总页数
            int pageCount = Total % pageSize == 0 ? Total / pageSize : Total / pageSize + 1;
            // Example with pageSize 20: Total 45 gives 3 pages. pageID 5 exceeds that, so the skip
            // is (3-1)*20 = 40 and the last 5 orders show. With Total 0, pageCount is 0 and the
            // skip is negative, which Skip treats as zero, so the page is empty.
            var page = pageOrder.Skip((pageID > pageCount ? pageCount - 1 : pageID - 1) * pageSize).Take(pageSize).ToList();
            rptOrderList.DataSource = page;
            rptOrderList.DataBind();
        }

        #endregion
    }
}
