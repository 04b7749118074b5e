/*
 * Code-behind for a campaign sign-up page whose only work is setting the page title on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ElroVia.girl
{
    public partial class Application : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Title = "后玛特寻找最会省钱的网购美女，报名火爆进行中!";
        }
    }
}
