/*
 * Shows the member voucher page, requiring a login on every request and doing nothing else in
 * code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.DB;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;

namespace ElroVia.Customer
{
    public partial class MyVoucher :PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
        }


    }
}
