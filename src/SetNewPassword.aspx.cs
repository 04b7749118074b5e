/*
 * On first load, reads a Retrieve token from the query string and passes it with 7 to
 * RetrievePassword. When exactly one row comes back, the page exposes that row's GUID through the
 * public guID field; zero or several rows leave guID null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;

namespace ElroVia
{
    public class SetNewPassword : PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefCommendRegister;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefValid;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMyValid;

        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMemberRule;
        protected Dalravik.WebUI.WebControl.HtmlResource jsRefMembership;

        public string guID=null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                if (Request.QueryString["Retrieve"] != null)
                {
                    UserInforModule user = BizModule.CreateModule<UserInforModule>();
                    System.Data.DataTable dt = user.RetrievePassword(Request.QueryString["Retrieve"],7);
                    if (dt.Rows.Count==1)
                    {
                        guID = (string)dt.Rows[0]["GUID"];
                    }
                }
            }
        }
    }
}
