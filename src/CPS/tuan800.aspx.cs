/*
 * Entry page for referrals that carry recom_partner and puserID: it writes a business-type CPS
 * cookie only when a partner is given, with the user defaulting to "0", and always redirects
 * through CPSPartnerModule.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;

namespace ElroVia.CPS
{
    public class tuan800 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                //获取参数
                string channelId = Request.QueryString["recom_partner"];
                string puserId = Request.QueryString["puserID"];
                // The destination is a fixed group-buy page; nothing in the query string changes
                // it.
                string redirectUrl = "http://www.shop.example/GroupBuy/tuangou.aspx";

                //写入cookie
                CPSPartnerModule cpsPartnerModule = BizModule.CreateModule<CPSPartnerModule>();
                if (string.IsNullOrEmpty(puserId)) puserId = "0";
                if (!string.IsNullOrEmpty(channelId))
                {
                    cpsPartnerModule.WriteCPSCookie(channelId, puserId, (int)CpsCookieType.Business);
                }
                cpsPartnerModule.CPSRedirect(redirectUrl);
            }
            catch (Exception ex)
            { 
                           
            }
        }
    }
}
