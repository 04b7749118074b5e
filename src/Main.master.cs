/*
 * Fills the master page's category menus and records a referral cookie, working on top of the
 * shared master page base. Nothing happens on postbacks. On a first request, Page_Load binds five
 * menu repeaters, each to the category list that CategoryModule returns for its own fixed
 * argument. If the query string has a recom_user value, it is handed to the partner module.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dalravik.Framework.BizModule;

namespace ElroVia
{
    public partial class Main : Dalravik.WebUI.MasterPageBase
    {
        private string navPage = string.Empty;
        public string NavPage
        {
            get { return navPage; }
            set { navPage = value; }
        }

        /// <summary>
        /// Binding happens only on the first request, so on postbacks the repeaters rely on their
        /// view state to redraw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                rptFoodMenu.DataSource = BizModule.CreateModule<CategoryModule>().GetCategorys(1);
                rptFoodMenu.DataBind();

                rptSupplies.DataSource = BizModule.CreateModule<CategoryModule>().GetCategorys(2);
                rptSupplies.DataBind();

                rptLive.DataSource = BizModule.CreateModule<CategoryModule>().GetCategorys(26);
                rptLive.DataBind();

                rptNursing.DataSource = BizModule.CreateModule<CategoryModule>().GetCategorys(209);
                rptNursing.DataBind();

                rptMother.DataSource = BizModule.CreateModule<CategoryModule>().GetCategorys(264);
                rptMother.DataBind();

                // 处理CPS推荐参数（引导域名推广后跳转到首页的情况处理）
                if (Request.QueryString["recom_user"] != null)
                {
                    // The referral value is passed through unchanged. The cookie contents and
                    // lifetime are decided inside WriteCPSCookie.
                    CPSPartnerModule cpsModule = BizModule.CreateModule<CPSPartnerModule>();
                    cpsModule.WriteCPSCookie(Request.QueryString["recom_user"], "0", 1);
                }
            }
        }
    }
}
