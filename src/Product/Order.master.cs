/*
 * A master page that declares the script, resource, form and content placeholder controls of its
 * markup. Page_Load is empty, so the page adds no server-side behavior of its own.
 */
namespace ElroVia.Product
{
    using System;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;

    public partial class Order : System.Web.UI.MasterPage
    {
        protected HtmlResource jsRefJquery;
        protected HtmlResource jsRefMsAjax;
        protected HtmlResource jsRefJqueryUI;
        protected HtmlResource jsRefDalravik;
        protected HtmlResource jsRefDalravikConfig;
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected HtmlResource cssRefProductDetail;
        protected HtmlResource cssRefSaleFlow;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected HtmlResource GA;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
