/*
 * Declares two resource controls for its markup; Page_Load is empty, so the page runs no server
 * logic.
 */
namespace ElroVia.NetPay
{
    using System;
    using Dalravik.WebUI.WebControl;

    public partial class kqreturn : System.Web.UI.Page
    {
        protected HtmlResource cssRefProductDetail;
        protected HtmlResource cssRefSaleFlow;
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
