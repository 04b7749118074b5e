/*
 * Returns virtual recharge orders as an XML document. Page_Load reads Status (0 when missing or
 * not a number), sTime and eTime from the query string and asks VirtualOrderModule for matching
 * rows. For each row it writes an Order element holding an HTML table row in CDATA, then a Status
 * element with the recharge status. It ends the response after the closing tag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using System.Data;
using System.Text;

namespace ElroVia.VitualOrder
{
    public class VitualOrderList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.ContentType = "text/xml";
            Response.Charset = "UTF-8";
            int status;
            string sTime = "";
            string eTime = "";
            int.TryParse(Request.QueryString["Status"], out status);
            if (Request.QueryString["sTime"] != null)
                sTime = Request.QueryString["sTime"].ToString();
            if (Request.QueryString["eTime"] != null)
                eTime = Request.QueryString["eTime"].ToString();
            VirtualOrderModule module = BizModule.CreateModule<VirtualOrderModule>();
            // Columns are renamed for output: RechargeNumber becomes the phone cell and
            // ProductSpec the amount cell.
            var data = module.SearchVirtualOrderList(status, sTime, eTime)
                .AsEnumerable()
                .Select(o => new { OrderID = o["OrderID"], TelePhone = o["RechargeNumber"], PayAmount = o["ProductSpec"], OrderTime = o["OrderTime"], RechargeStatus = o["RechargeStatus"] }).ToArray();
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            sb.Append("<OrderList>");
            foreach (var order in data)
            {
                // A row with status 2 gets a finished label and an empty last cell. Any other
                // status gets a button that calls chongzhi with the order ID. A status that is not
                // an integer makes int.Parse throw.
                if (int.Parse(order.RechargeStatus.ToString()) == 2)
                {
                    // Only the phone number is HTML-encoded; the other cells are written as the
                    // text of the row values. CDATA keeps the row's tags as text inside the XML.
                    sb.AppendFormat("<Order><![CDATA[ {0} ]]></Order>",
                        "<TR><TD>" + order.OrderID + "</TD><TD>" + HttpUtility.HtmlEncode(order.TelePhone) + "</TD><TD>" + order.PayAmount + "</TD><TD>" + order.OrderTime + "</TD><TD>已充值</TD><TD>&nbsp;</TD></TR>");
                }
                else
                {
                    sb.AppendFormat("<Order><![CDATA[ {0} ]]></Order>",
                        "<TR><TD>" + order.OrderID + "</TD><TD>" + HttpUtility.HtmlEncode(order.TelePhone) + "</TD><TD>" + order.PayAmount + "</TD><TD>" + order.OrderTime + "</TD><TD>待充值</TD><TD><input type='button' onclick='chongzhi(" + order.OrderID + ")' value='确认充值' /></TD></TR>");
                }
                // Order and Status elements alternate directly under OrderList, so a reader pairs
                // each Status with the Order before it.
                sb.AppendFormat("<Status>{0}</Status>", order.RechargeStatus);
            }
            sb.Append("</OrderList>");
            Response.Write(sb.ToString());
            // Response.End stops page processing, so no page markup follows the XML.
            Response.End();
        }
    }
}
