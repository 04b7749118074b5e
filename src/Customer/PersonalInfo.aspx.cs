/*
 * Customer page whose code-behind runs IsLogin on every load, postbacks included. The HtmlResource
 * fields refer to script and style resources declared in the markup, and no server code here reads
 * or changes them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using Dalravik.DB.Entity;

namespace ElroVia.Customer
{
    public class PersonalInfo : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefPersonalInfo;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected ElroVia.ControlTemplate.Users.CustomerLeftList CustomerLeftList;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();

        }
    }
}
