/*
 * Runs the base page's IsLogin check on every request, postbacks included, and does nothing else
 * in code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.Framework.Member;
using Dalravik.WebUI;

namespace ElroVia.Customer
{
    public partial class ChangePassword : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();//是否登陆
        }
    }
}
