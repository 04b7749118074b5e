/*
 * On the first request, looks up the product named by the productID query parameter and exposes
 * its category ID and name through public fields. Without the parameter, or when no product
 * matches, CategoryID stays 0 and ProductName stays null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Net.Mail;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;
using Dalravik.Framework.Web;
using Dalravik.WebUI;
using ElroVia.Product;

namespace ElroVia.Product
{
    public class Consulting : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource jsProductList;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsFeedBack;

        public int CategoryID = 0;
        public string ProductName = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["productID"] != null)
                {
                    ProductModule module = BizModule.CreateModule<ProductModule>();
                    // A non-numeric productID makes Convert.ToInt32 throw. GetProduct takes an
                    // array of IDs, and only the first returned entry is used.
                    var list = module.GetProduct(new int[] { Convert.ToInt32(Request.QueryString["productID"]) });
                    if (list.Count > 0)
                    {
                        CategoryID = list[0].CategoryID;
                        ProductName = list[0].ProductName;
                    }
                }
            }
        }
    }
}
