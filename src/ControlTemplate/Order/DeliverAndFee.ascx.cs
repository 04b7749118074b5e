/*
 * Binds the delivery-fee rows, passed in through ControlParamter under DeliverFeeData, to a
 * repeater. When the table is absent or has no rows, it shows the no-delivery panel instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;

namespace ElroVia.ControlTemplate.Order
{
    public partial class DeliverAndFee : TemplateAscx
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (DeliverFeeData != null && DeliverFeeData.Rows.Count > 0)
            {
                this.rptDeliver.DataSource = DeliverFeeData;
                this.rptDeliver.DataBind();
                this.pnlNoDeliver.Visible = false;
            }
            else
            {
                this.pnlNoDeliver.Visible = true;
            }
        }

        /// <summary>
        ///  获取配送费数据
        /// </summary>
        public DataTable DeliverFeeData
        {
            // Returns null when the key is missing or its value is not a DataTable; Page_Load
            // treats that the same as an empty table.
            get
            {
                if (!ControlParamter.ContainsKey("DeliverFeeData"))
                    return null;

                return ControlParamter["DeliverFeeData"] as DataTable;
            }
        }
    }
}
