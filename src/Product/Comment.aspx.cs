/*
 * On the first request, looks up the product whose id is in the productID query value and copies
 * its CategoryID and ProductName into public fields for the markup. Without a productID, or when
 * the lookup returns nothing, the fields keep 0 and null.
 */
namespace ElroVia.Product
{
    using System;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using Dalravik.WebUI.WebControl;

    public partial class Comment : PageBase
    {
        public int CategoryID = 0;
        public string ProductName = null;
        protected HtmlResource jsProductList;
        protected HtmlResource jsRefValid;
        protected HtmlResource jsFeedBack;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                if (Request.QueryString["productID"] != null)
                {
                    ProductModule pm = BizModule.CreateModule<ProductModule>();
                    // GetProduct takes an array of ids and returns a list; only the first entry is
                    // read.
                    var prod = pm.GetProduct(new int[] { Convert.ToInt32(Request.QueryString["productID"]) });
                    if (prod.Count > 0)
                    {
                        CategoryID = prod[0].CategoryID;
                        ProductName = prod[0].ProductName;
                    }
                }
            }
        }
    }
}
