/*
 * Handles the bank's payment notification. It checks the signature over the posted notifyData,
 * Base64-decodes it to XML, and reads the amount, transaction status and order id. It marks the
 * order paid when the amount covers the order total and the status is "1". A bad signature or an
 * unmet condition writes "fail" and ends the response.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.NetPay
{
    public partial class icbcreturn : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                String notifyData = Request.Form["notifyData"].ToString();
                if (!Dalravik.Framework.WebPay.ICBC.VerifyAnswer(notifyData, Request.Form["signMsg"]))
                {
                    Response.Write("fail");
                    Response.End();
                    return;
                }
                // The signature is verified on the encoded form as posted; decoding comes after,
                // using the server's default ANSI code page to turn the bytes into text.
                notifyData = getBase64(notifyData);
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // posted document.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(notifyData);
                string amount = xmlDoc.SelectNodes("B2CRes/orderInfo/subOrderInfoList").Item(0).ChildNodes[0].SelectNodes("amount").Item(0).InnerXml;
                string tranStat = xmlDoc.SelectNodes("B2CRes/bank/tranStat").Item(0).InnerXml;
                string tranBatchNo = xmlDoc.SelectNodes("B2CRes/bank/TranBatchNo").Item(0).InnerXml;
                string Orderid = xmlDoc.SelectNodes("B2CRes/orderInfo/subOrderInfoList").Item(0).ChildNodes[0].SelectNodes("orderid").Item(0).InnerXml;
                string marAcct = xmlDoc.SelectNodes("B2CRes/orderInfo/subOrderInfoList").Item(0).ChildNodes[0].SelectNodes("merAcct").Item(0).InnerXml;
                string oid = xmlDoc.SelectNodes("B2CRes/orderInfo/subOrderInfoList").Item(0).ChildNodes[0].SelectNodes("orderid").Item(0).InnerXml;
                OrderModule orderModule = BizModule.CreateModule<OrderModule>();
                Order od =orderModule.GetOrder(int.Parse(oid));
                // The posted amount is compared against PayAmount rounded to two places and
                // multiplied by 100: a PayAmount of 12.346 becomes 12.35, i.e. 1235, so an amount
                // of 1235 or more with tranStat "1" passes.
                if (decimal.Parse(amount) >= (Math.Round(od.PayAmount, 2) * 100) && tranStat =="1")
                {
                    orderModule.UpdatePaymentStatus(int.Parse(oid), DateTime.Now);
                    Response.Write("支付成功,页面跳转中..");
                    Response.Redirect("~/Customer/OrderDetail.aspx?oid=" + oid);
                    Response.End();
                }
                else 
                {
                    Response.Write("fail");
                    Response.End();
                }
            }
        }


        #region Base64
        protected string toBase64(string strCode)
        {
            byte[] barr = Encoding.Default.GetBytes(strCode);
            string s1 = Convert.ToBase64String(barr);
            return s1.ToString();
        }

        protected string getBase64(string strCode)
        {
            byte[] aa = Convert.FromBase64String(strCode);
            string s2 = Encoding.Default.GetString(aa);
            return s2.ToString();
        }
        #endregion


    }
}
