/*
 * Shows the current user's saved addresses and, for one chosen address, its full area path and
 * delivery fee options. Page_Load takes the address from the AddressID control parameter. When
 * that parameter is absent or 0, it uses the last entry in the list. It then binds the address
 * list and climbs the area hierarchy to build a space-separated name. Last, it binds the fee rows
 * or shows the no-delivery panel.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ElroVia.Product;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using System.Collections.Generic;
using Dalravik.DB.Entity;

namespace ElroVia.ControlTemplate.Order
{
    public class AddressAndDeliver : TemplateAscx
    {
        protected System.Web.UI.WebControls.Repeater rptAddressList;
        protected System.Web.UI.WebControls.Repeater rptDeliver;
        protected System.Web.UI.WebControls.Panel pnlNoDeliver;
        /// <summary>
        /// Filled from OrderAddressManager on every load. A null or empty list leaves
        /// CurrentAddress null, so the area and fee steps are skipped.
        /// </summary>
        protected IList<UserAddress> AddressList;
        protected UserAddress CurrentAddress;
        protected string CurrentAddressArea;

        protected void Page_Load(object sender, EventArgs e)
        {
            AddressList = OrderAddressManager.Current.GetAddressList();
            if (AddressList != null && AddressList.Count > 0)
            {
                // AddressID 0 means no parameter was given, so the address listed last is chosen.
                if (AddressID == 0)
                {
                    CurrentAddress = AddressList.Last();
                }
                else
                {
                    // An ID that is not in the list leaves CurrentAddress null, which skips the
                    // area and fee steps below.
                    CurrentAddress = AddressList.FirstOrDefault(ad => ad.UserAddressID == AddressID);
                }
            }

            this.rptAddressList.DataSource = AddressList;
            this.rptAddressList.DataBind();

            if (CurrentAddress != null)
            {
                AreasModule module = BizModule.CreateModule<AreasModule>();
                Areas model = module.GetArea(CurrentAddress.AreaID);
                while (model != null)
                {
                    // Each parent is put in front, so walking from leaf to root gives root-first
                    // text with a trailing space. For example, district D in city C in province P
                    // gives "P C D ".
                    CurrentAddressArea = model.AreaName + " " + CurrentAddressArea;
                    model = module.GetArea(model.ParentID);
                }

                var orderDeliverList = ShoppingCartManager.Current.GetOrderDeliverFee(CurrentAddress.UserAddressID);
                // A null or empty fee table shows pnlNoDeliver instead of binding rptDeliver.
                if (orderDeliverList != null && orderDeliverList.Rows.Count > 0)
                {
                    rptDeliver.DataSource = orderDeliverList;
                    rptDeliver.DataBind();
                    pnlNoDeliver.Visible = false;
                }
                else
                {
                    pnlNoDeliver.Visible = true;
                }
            }
        }

        /// <summary>
        /// Must be set before Page_Load runs to take effect. Reading it throws an
        /// InvalidCastException if the stored value is not a boxed int.
        /// </summary>
        public int AddressID
        {
            get
            {
                if (!ControlParamter.ContainsKey("AddressID"))
                {
                    return 0;
                }

                return (int)ControlParamter["AddressID"];
            }
            set
            {
                if (ControlParamter.ContainsKey("AddressID"))
                {
                    ControlParamter["AddressID"] = value;
                }
                else
                {
                    ControlParamter.Add("AddressID", value);
                }
            }
        }
    }
}
