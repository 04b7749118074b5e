using System;
using System.Web;
using System.Web.UI;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;

namespace ElroVia.Promotion
{
    public partial class MidAutumn : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CPSPartnerModule modul = BizModule.CreateModule<CPSPartnerModule>();
            modul.WriteCPSCookie("666888", "MidAutumn1341", 2);
            Response.Redirect(VirtualPathUtility.ToAbsolute("~/ArticlePage/Promotions.aspx") + "?ptID=1341");
        

            
        }
    }
}
