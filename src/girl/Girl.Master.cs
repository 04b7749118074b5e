/*
 * Master page for pages under ElroVia.girl: it only declares the server controls from its markup
 * and does no work of its own. These include script and style references, a top shopping-cart
 * control, the form and two content placeholders.
 */
namespace ElroVia.girl
{
    using System;
    using Dalravik.WebUI;

    public class Girl : System.Web.UI.MasterPage      
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlMeta Meta1;
        protected System.Web.UI.HtmlControls.HtmlMeta Meta2;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefJquery;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMsAjax;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefJqueryUI;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefDalravik;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefDalravikConfig;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefShopCart;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefGroupCode;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource4;
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ControlTemplate.ShopCart.TopShopCart TopShopCart1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        /// <summary>
        /// Empty handler; ASP.NET assigns the declared fields from the markup, so there is nothing
        /// to set up here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }                       
    }
}
