/*
 * When the OrderID query value is present, splits it on commas and passes the resulting ids, along
 * with fixed arguments, to VirtualOrderModule.InsertVirtualWaveInfo. Without that parameter the
 * page does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;

namespace ElroVia.VitualOrder
{
    public partial class affirmVirtualOrder : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["OrderID"] != null)
            {
                string orderIDs = Request.QueryString["OrderID"].ToString();
                VirtualOrderModule module = BizModule.CreateModule<VirtualOrderModule>();
                // "12,15" becomes {"12","15"}; a doubled comma produces an empty entry that is
                // passed on as well.
                module.InsertVirtualWaveInfo(1, 1, "dianqu", "dianqu", 1, 1, orderIDs.Split(','), 1);
            }
        }
    }
}
