/*
 * Shows the signed-in member's favourites page by page. On the first request it checks login,
 * reads pageID from the query string and lets FavoritesModule do the paging. The module also
 * returns the full count through Total.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;

namespace ElroVia.Customer
{
    public partial class WishList : Dalravik.WebUI.PageBase
    {
        public int Total = 0;
        public int pageID = 1;
        /// <summary>
        /// Ten items per page are requested from the module. Total stays 0 until
        /// GetUserFavoritesList fills it.
        /// </summary>
        public int pageSize = 10;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                IsLogin();
                if (Request.QueryString["pageID"] != null)
                {
                    pageID = Convert.ToInt32(Request.QueryString["pageID"]);
                }
                FavoritesModule module = BizModule.CreateModule<FavoritesModule>();

                rptFavorites.DataSource = module.GetUserFavoritesList(MemberTicket.Current.UserID, pageID, pageSize, out Total);
                rptFavorites.DataBind();
            }
        }
    }
}
