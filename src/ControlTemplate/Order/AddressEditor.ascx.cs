/*
 * Lists a user's saved addresses for order entry. Both properties keep their values in the
 * ControlParamter dictionary inherited from TemplateAscx, so a host page can fill it before the
 * control loads. Page_Load then binds rptAddressList to whatever AddressList holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.DB.Entity;
using Dalravik.WebUI;

namespace ElroVia.ControlTemplate.Order
{
    public class AddressEditor :  TemplateAscx
    {
        protected Repeater rptAddressList;

        protected void Page_Load(object sender, EventArgs e)
        {
            rptAddressList.DataSource = AddressList;
            rptAddressList.DataBind();
            
        }


        public IList<UserAddress> AddressList
        {
            get
            {
                // Returns null when the host set nothing, and the repeater then gets no items.
                if (!ControlParamter.ContainsKey("AddressList")) return null;
                return (IList<UserAddress>)ControlParamter["AddressList"];
            }
            set
            {
                // Updates an existing key or adds it, so setting the property twice never raises a
                // duplicate-key error.
                if (ControlParamter.ContainsKey("AddressList"))
                    ControlParamter["AddressList"] = value;
                else
                {
                    ControlParamter.Add("AddressList", value);
                }
            }
        }


        public UserAddress CurrentAddress
        {
            get
            {
                if(!ControlParamter.ContainsKey("CurrentAddress"))
                    return null;
                return (UserAddress)ControlParamter["CurrentAddress"];
            }
            set
            {
                if(ControlParamter.ContainsKey("CurrentAddress"))
                {
                    ControlParamter["CurrentAddress"] = value;
                }
                else
                {
                    ControlParamter.Add("CurrentAddress", value);
                }
            }
        }

    }
}
