/*
 * Handles Alipay's asynchronous payment notification, which arrives as posted form fields. A
 * notification is accepted only when NotifyHandler confirms notify_id remotely and the MD5
 * signature computed locally from the form equals the posted sign. For a finished or successful
 * trade, the order named by out_trade_no is loaded and marked paid if the posted total covers its
 * PayAmount. The page writes "success" only in that case and "fail" in every other branch, then
 * ends the response.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Alipay.Gateway;
using Alipay;
using System.Transactions;
using Alipay.Base;

namespace ElroVia.NetPay
{
    /// <summary>
    /// 支付宝接口异步通知
    /// </summary>
    public partial class Alipay_Notify : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            #region notify_id,得到支付宝远程验证消息
            string notify_id = Request.Form["notify_id"];
            bool verified = NotifyHandler.VerificationNotifyID(notify_id);//得到支付宝远程验证消
            string mysign = NotifyHandler.GetMD5Sign(Request.Form);//得到本地验证
            string sign = Request.Form["sign"];//得到接口传来验证MD5
            string tradestatus = Request.Form["trade_status"];

            #endregion
            // Both the remote notify_id check and the local signature match are required; either
            // one failing answers "fail" without touching any order.
            if (mysign == sign && verified)
            {

                //等待买家付款
                if (tradestatus == "WAIT_BUYER_PAY")
                {
                    //订单号Key
                    string out_trade_no = Request.Form["out_trade_no"];
                    //价格
                    string total_fee = Request.Form["total_fee"];
                    // A pending-payment notice changes nothing and is answered "fail", as is any
                    // status other than TRADE_FINISHED or TRADE_SUCCESS.
                    Response.Write("fail");
                    Response.End();
                }
                //支付成功
                else if (tradestatus == "TRADE_FINISHED" || tradestatus == "TRADE_SUCCESS")
                {
                    //订单号Key
                    string out_trade_no = Request.Form["out_trade_no"];
                    //价格
                    string total_fee = Request.Form["total_fee"];

                    string data = "out_trade_no:" + out_trade_no + ",Price=" + total_fee + ",trade_status=" + tradestatus;
                    OrderModule module = BizModule.CreateModule<OrderModule>();
                    // out_trade_no is the integer order id; int.Parse throws if it is not numeric.
                    Dalravik.DB.Entity.Order orderEntity = module.GetOrder(int.Parse(out_trade_no));

                    // The payment is accepted when the paid amount is at least the amount due. For
                    // example, total_fee "99.50" against a PayAmount of 99.50 updates the order,
                    // while "99.00" answers "fail".
                    if (decimal.Parse(total_fee) >= orderEntity.PayAmount)
                    {
                        // The payment time recorded is the server's local time.
                        module.UpdatePaymentStatus(int.Parse(out_trade_no), DateTime.Now);
                        Response.Write("success");
                        // Response.End stops page processing, so nothing else is written after
                        // "success".
                        Response.End();


                    }
                    else
                    {
                        Response.Write("fail");
                        Response.End();
                    }
                }
                else
                {
                    //订单号Key
                    string out_trade_no = Request.Form["out_trade_no"];
                    //价格
                    string total_fee = Request.Form["total_fee"];
                    Response.Write("fail");
                    Response.End();
                }
            }
            else
            {
                Response.Write("fail");
                Response.End();

            }
        }


        private void WriteLog(string txt)
        {

            // Creates LOG/<timestamp>.txt under the page's folder using the system default
            // encoding; a file with the same name is overwritten because append is false.
            StreamWriter sw = new StreamWriter(Server.MapPath("LOG/" + System.DateTime.Now.ToString("yyyyMMddhhmmss")) + ".txt", false, Encoding.Default);
            sw.Write(txt);
            sw.Close();
        }
    }
}
