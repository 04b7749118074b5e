/*
 * Ranking page that sets a fixed title on every request. On the first load it binds rptList to
 * GetGirlListVoteNum(3) and rptListAll to GetGirlListVoteNumSkip(3), both from GirlModule.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;

namespace ElroVia.girl
{
    public partial class List : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The title is set before the postback check, so postbacks keep it too.
            this.Title = "排行榜,佳优购寻找最会省钱的网购美女,评选火热进行中!";
            // The repeaters are bound only on the first request; postbacks do not query GirlModule
            // again.
            if (!Page.IsPostBack)
            {
                GirlModule module = BizModule.CreateModule<GirlModule>();
                rptList.DataSource = module.GetGirlListVoteNum(3);
                rptList.DataBind();

                rptListAll.DataSource = module.GetGirlListVoteNumSkip(3);
                rptListAll.DataBind();

            }
        }




    }
}
