/*
 * Binds the products held by the current shopping cart to rptCartProducts on every load, postbacks
 * included, so the list shows the cart as it is when the page renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using ElroVia.Product;
using Dalravik.DB.Entity;
using Dalravik.Framework.Web;

namespace ElroVia.ControlTemplate.ShopCart
{
    public class TopShopCart : TemplateAscx
    {
        protected System.Web.UI.WebControls.Repeater rptCartProducts;

        protected void Page_Load(object sender, EventArgs e)
        {
            rptCartProducts.DataSource = ShoppingCartManager.Current.Products;
            rptCartProducts.DataBind();
        }

    }
}
