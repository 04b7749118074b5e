/*
 * Builds the payment request for one order: the query string id selects the order, an SPDB IWebPay
 * turns its OrderID and PayAmount into form text, and the page exposes that text through PostForm.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.WebPay;
using Dalravik.DB;
using Dalravik.Framework.Web;

namespace ElroVia.NetPay
{
    public partial class SPDBSend : System.Web.UI.Page
    {
        protected string PostForm
        {
            get
            {
                return _postForm;
            }
        }

        private string _postForm = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["id"]))
            {

                // A missing or empty id sends the visitor to the site root, and PostForm keeps its
                // empty value.
                Response.Redirect(Utility.AbsoluteWebRoot.ToString());

            }
            else
            {
                OrderModule om = BizModule.CreateModule<OrderModule>();
                // Convert.ToInt32 throws on an id that is not numeric.
                var order = om.GetOrder(Convert.ToInt32(Request.QueryString["id"]));

                IWebPay webPay = new SPDB();
                _postForm = webPay.GetRquest(order.OrderID, order.PayAmount);
            }

        }

    }
}
