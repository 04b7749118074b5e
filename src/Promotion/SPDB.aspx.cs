/*
 * Promotion entry point that writes a CPS business cookie and redirects to the promotions page,
 * taking the cookie name and ptID from the CookieName and PageId hidden inputs in the page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.Promotion
{
    public partial class SPDB : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CPSPartnerModule module = BizModule.CreateModule<CPSPartnerModule>();
            module.WriteCPSCookie("666888", CookieName.Value, (int)CpsCookieType.Business);
            Response.Redirect(VirtualPathUtility.ToAbsolute("~/ArticlePage/Promotions.aspx") + "?ptID=" + PageId.Value);
        }
    }
}
