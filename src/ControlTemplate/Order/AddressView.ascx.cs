/*
 * Builds the display text for the address passed in through the CurrentAddress control parameter
 * by walking its area chain up to the top level. The caller must set CurrentAddress before
 * Page_Load, because Page_Load reads CurrentAddress.AreaID directly.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ElroVia.Product;
using Dalravik.WebUI;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.ControlTemplate.Order
{
    public class AddressView : TemplateAscx
    {
        protected string CurrentAddressArea;
        /// <summary>
        /// Ends holding the ID of the last area visited, that is, the top-level ancestor whose
        /// parent lookup returns null.
        /// </summary>
        protected int CurrentAddressAreaRoot;

        protected void Page_Load(object sender, EventArgs e)
        {
            AreasModule module = BizModule.CreateModule<AreasModule>();
            Areas model = module.GetArea(CurrentAddress.AreaID);
            while (model != null)
            {
                // Putting each parent in front builds the path root first, with a trailing space.
                CurrentAddressArea = model.AreaName + " " + CurrentAddressArea;
                CurrentAddressAreaRoot = model.AreaID;
                model = module.GetArea(model.ParentID);
            }
        }

        /// <summary>
        /// Returns null when the parameter was never set. A later set overwrites the stored value.
        /// </summary>
        public UserAddress CurrentAddress
        {
            get
            {
                if (!ControlParamter.ContainsKey("CurrentAddress"))
                {
                    return null;
                }

                return (UserAddress)ControlParamter["CurrentAddress"];
            }
            set
            {
                if (ControlParamter.ContainsKey("CurrentAddress"))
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
