/*
 * Decides whether a flash-sale entry can still be taken. Both sid and prid are required; the page
 * then loads the sale row for that product and sale and counts its orders. When any step fails it
 * writes a message into cellMessage and stops; otherwise it marks the session and shows cellCal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Service;

namespace ElroVia.Promotion
{
    public class PromotionSecKillVali : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl cellMessage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl cellCal;

        /// <summary>
        /// 秒杀相关session标识
        /// </summary>
        private string SecKillSessionName = "SecKillSession";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["sid"]) || string.IsNullOrEmpty(Request.QueryString["prid"]))
            {
                cellMessage.InnerHtml = "出错了，请刷新页面重试！";
                cellMessage.Attributes.Add("class","err");
                return;
            }

            // A non-empty but non-numeric ID makes Convert.ToInt32 throw instead of showing the
            // message.
            int productID = Convert.ToInt32(Request.QueryString["prid"]);

            int secKillID = Convert.ToInt32(Request.QueryString["sid"]);

            DataTable secKillInfo = SecKillService.GetSecKillByProductId(productID, secKillID);

            if (secKillInfo.Rows.Count == 0)
            {
                cellMessage.InnerHtml = "商品已经秒杀完了，明天再来试试您的手气吧！";
                cellMessage.Attributes.Add("class", "err");
                return ;
            }

            int cnt = OrderSecKill.CountSecKillOrder(productID, secKillID);

            // The sale counts as sold out once the order count reaches either limit; with TotalQty
            // 100 and DailyQty 20, a count of 20 already blocks.
            if (cnt >= Convert.ToInt32(secKillInfo.Rows[0]["TotalQty"]) || cnt >= Convert.ToInt32(secKillInfo.Rows[0]["DailyQty"]))
            {
                cellMessage.InnerHtml = "商品已经秒杀完了，明天再来试试您的手气吧！";
                cellMessage.Attributes.Add("class", "err");
                return;
            }

            // The marker is written only when it is missing, so an existing session value is kept.
            if (Session[SecKillSessionName] == null)
                Session[SecKillSessionName] = "secKill";

            cellCal.Visible = true;
        }
    }
}
