/*
 * Sets a fixed page title on every request. On the first load only, it binds rptList to the girl
 * module's list for the argument 32 and rptGroupList to the group-buy list. Postbacks skip both
 * queries.
 */
namespace ElroVia.girl
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.Framework.Member;
    using Dalravik.WebUI;
    using HtmlResource = Dalravik.WebUI.WebControl.HtmlResource;

    public partial class Index : PageBase
    {
        protected HtmlResource HtmlResource1;
        protected HtmlResource HtmlResource4;
        protected System.Web.UI.WebControls.Repeater rptList;
        protected System.Web.UI.WebControls.Repeater rptGroupList;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Title = "优选寻找最会省钱的网购美女,评选火热进行中!";
            if (!this.IsPostBack)
            {
                GirlModule gm = BizModule.CreateModule<GirlModule>();
                rptList.DataSource = gm.GetGirlListOrderID(32);
                rptList.DataBind();

                GroupBuyModule gbm = BizModule.CreateModule<GroupBuyModule>();
                rptGroupList.DataSource = gbm.GetGroupBuyList();
                rptGroupList.DataBind();

            }
        }


    }
}
