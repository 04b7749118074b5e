/*
 * Builds the customer home page. On first load it requires login, then fills two repeaters for the
 * current user: recent orders from OrderModule and favourites from FavoritesModule.
 */
namespace ElroVia.Customer
{
    using System;
    using System.Data;
    using System.Linq;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;
    using System.Web.UI.WebControls;

    public class Default :　PageBase      
    {
        protected HtmlResource cssRefDefault;
        protected HtmlResource jsCustomer;
        protected ControlTemplate.Users.CustomerLeftList CustomerLeftList;
        protected Repeater rptOrderList;        
        /// <summary>
        /// Public so the page markup can show it; set during BindOrder.
        /// </summary>
        public int orderTotal = 0;
        protected Repeater rptFavorites;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                this.IsLogin();
                int userID=MemberTicket.Current.UserID;
                BindOrder(userID);
                BindFavorites(userID);
            }
        }

        private void BindOrder(int userID)
        {
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();
            DataTable userOrderDt= orderModule.GetUserOrder(userID, 5);
            // Counts only within the table GetUserOrder returned for the arguments above; rows
            // with statuses 1, 1 and 3 give 2.
            orderTotal = userOrderDt.AsEnumerable().Where(o => Convert.ToInt32(o["OrderStatus"]) == 1).Count();

            //表示未支付的订单数量
            rptOrderList.DataSource = userOrderDt;
            rptOrderList.DataBind();
        }

        private void BindFavorites(int userID)
        {
            FavoritesModule fav = BizModule.CreateModule<FavoritesModule>();
            rptFavorites.DataSource=fav.GetUserFavoritesList(userID,4);
            rptFavorites.DataBind();
        }
        
    }                       
}
