/*
 * Page whose code-behind only calls the base page's IsLogin check on every load. The HtmlResource
 * fields are script and style resources declared in the markup, and this code neither reads nor
 * changes them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;



namespace ElroVia.Customer
{
    public class RegisterSuccess : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefRegisterSuccess;

        protected void Page_Load(object sender, EventArgs e)
        {

            IsLogin();



        }
    }
}
