/*
 * Answers whether a flash-sale product can still be bought, returning "ok" or a sold-out message
 * for the page to show.
 */
using System;
using System.Web;
using System.Web.Services;

namespace ElroVia.WebService
{
    /// <summary>
    /// SecKillWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://dalravik.com/SeckKill/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class SecKillWebService : System.Web.Services.WebService
    {

        [WebMethod]
        public string CheckSecKill(int productId,int secKillId)
        {
            System.Data.DataTable dtNumber = Dalravik.DB.Service.SecKillService.GetSecKillByProductId(productId, secKillId);
            if (dtNumber.Rows.Count == 0)
                return "商品已经被秒了，明天再来试试您的手气吧！";
            int countNumber = Dalravik.DB.Service.OrderSecKill.CountSecKillOrder(productId,secKillId);
            // The product counts as sold out when no flash-sale row exists or its order count has
            // reached either the total or the daily quantity; e.g. DailyQty 10 and 10 orders
            // already gives the sold-out message.
            if (countNumber >= Convert.ToInt32(dtNumber.Rows[0]["TotalQty"]) || countNumber >= Convert.ToInt32(dtNumber.Rows[0]["DailyQty"]))
            {
                return "商品已经被秒了，明天再来试试您的手气吧！";
            }
            return "ok";
            
        }
    }
}
