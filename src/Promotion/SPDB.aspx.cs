using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;

namespace ElroVia.Promotion
{
    public partial class SPDB : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CPSPartnerModule modul = BizModule.CreateModule<CPSPartnerModule>();
            modul.WriteCPSCookie("666888", CookieName.Value, 2);
            Response.Redirect(VirtualPathUtility.ToAbsolute("~/ArticlePage/Promotions.aspx") + "?ptID=" + PageId.Value);
        }
    }
}
