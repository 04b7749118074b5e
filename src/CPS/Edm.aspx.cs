/*
 * Records a partner referral and forwards the visitor. When both eid and sno are present, it
 * writes the business-type CPS cookie from them. It then redirects to rurl if that value is
 * present and passes IsLocalUrl, and otherwise to the fixed home address. Without both values it
 * goes straight to the fixed home address.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

namespace ElroVia.CPS
{
    public partial class Edm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["eid"]) && !String.IsNullOrEmpty(Request.QueryString["sno"]))
            {
                //创建cps伙伴业务对象
                CPSPartnerModule cpsPartnerModule = BizModule.CreateModule<CPSPartnerModule>();
                cpsPartnerModule.WriteCPSCookie(Request.QueryString["eid"], Request.QueryString["sno"], (int)CpsCookieType.Business);

                if (String.IsNullOrEmpty(Request.QueryString["rurl"]) || !Dalravik.Framework.Web.Utility.IsLocalUrl(Request.QueryString["rurl"]))
                    Response.Redirect("http://www.dalravik.com");
                else
                    Response.Redirect(Request.QueryString["rurl"]);
            }
            else
            {
                Response.Redirect("http://www.dalravik.com");
            }
        }
    }
}
