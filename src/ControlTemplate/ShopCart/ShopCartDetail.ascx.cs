using Dalravik.WebUI;
using ElroVia.Product;

namespace ElroVia.ControlTemplate.ShopCart
{
    /// <summary>The cart's full list (products, gifts, bundles, promotion gifts and totals); its markup lists ShoppingCartManager.Current.</summary>
    public class ShopCartDetail : TemplateAscx
    {
        protected ShoppingCartManager Cart
        {
            get { return ShoppingCartManager.Current; }
        }
    }
}
