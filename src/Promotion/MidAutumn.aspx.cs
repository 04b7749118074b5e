/*
 * Promotion entry point: each request writes a CPS business cookie for a fixed partner and cookie
 * name, then redirects to the promotions article page with a fixed ptID.
 */
using System;
using System.Web;
using System.Web.UI;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.Promotion
{
    public partial class MidAutumn : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CPSPartnerModule module = BizModule.CreateModule<CPSPartnerModule>();
            module.WriteCPSCookie("666888", "MidAutumn1341", (int)CpsCookieType.Business);
            Response.Redirect(VirtualPathUtility.ToAbsolute("~/ArticlePage/Promotions.aspx") + "?ptID=1341");
        

            
        }
    }
}
