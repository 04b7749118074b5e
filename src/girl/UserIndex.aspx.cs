/*
 * Shows a contest entry page for the beautyID in the query string. On the first request it loads
 * the entry through GirlModule, and it redirects to the contest index when the ID does not parse
 * or no entry is found. Otherwise it builds the page title and shareTitle from the entry's
 * UserName.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Service;

namespace ElroVia.girl
{
    public class UserIndex : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource jsGirl;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;

        public string shareTitle;
        public Dalravik.DB.Entity.Girl girlEntity = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GirlModule module = BizModule.CreateModule<GirlModule>();
                int beautyID;
                if (int.TryParse(Request.QueryString["beautyID"], out beautyID))
                    girlEntity = module.GetGirl(beautyID);
                // Response.Redirect with one argument ends the response by throwing, so the title
                // lines below never run with a null entry.
                if (girlEntity == null)
                    Response.Redirect("~/Girl/index.aspx");

                this.Title = "我是"+girlEntity.UserName+",请投我一票!佳品汇寻找最会省钱的网购美女,评选火热进行中!";
                shareTitle = "我的朋友"+girlEntity.UserName+"正在参加佳品汇寻找最会省钱的网购美女活动,请来帮她投一票,你也能拿到佳品汇网上超市的积分哦!";
            }
        }
    }
}
