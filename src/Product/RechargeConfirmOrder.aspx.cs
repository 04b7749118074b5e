/*
 * Prepares the confirm step for a phone recharge. It first requires a signed-in user, then looks
 * up the location of the tel number. It picks the recharge product that matches both pid and that
 * location, and binds the allowed payment types to a repeater.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.WebUI;
using Dalravik.DB.Entity;
using Dalravik.Framework.WebPay;
using Dalravik.Framework.BizModule;
using Dalravik.Framework;
using Dalravik.Framework.Web;
using ElroVia.WebService;
using Dalravik.Framework.HttpExtensions;

namespace ElroVia.Product
{
    public partial class RechargeConfirmOrder : PageBase
    {
        /// <summary>
        /// 递送费用
        /// </summary>
        protected decimal DefaultDeliverFee = 0.00M;
        protected ProductListItem Product;
        protected int ProductID
        {
            get { return this.Request.ParamValue<int>("pid"); }
        }

         /// <summary>
        /// 充值电话号码
        /// </summary>
        protected string CollPhone
        {
            get { return Request.QueryString["tel"]; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //未登录
            if (!Context.User.Identity.IsAuthenticated)
            {
                FormsAuthentication.RedirectToLoginPage();
                // Response.End stops the request here, so anonymous visitors never reach the
                // lookups below.
                Response.End();
            }

            ProductModule productModule = BizModule.CreateModule<ProductModule>();
            // The location comes from OrderWebService for the tel value. The product is then the
            // first entry in the list for 551 whose ProductSpec, parsed as int, equals pid and
            // whose CategoryName contains that location, or null if none matches.
            string TelePhoneLocation = new OrderWebService().GetTelePhoneLocation(CollPhone);
            //获取商品信息
            this.Product = productModule.GetRechargeProductList(551)
                .Where(p => int.Parse(p.ProductSpec) == ProductID && p.CategoryName.Contains(TelePhoneLocation)).FirstOrDefault();

            // Registering the alert does not stop the page, so the payment types below are still
            // bound.
            if (this.Product == null)
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "", "alert('订单商品信息有问题,请重新选择购买！谢谢');window.location.href='" + VirtualPathUtility.ToAbsolute("~/") + "'", true);

            //获取支付方式
            OrderModule orderModule = BizModule.CreateModule<OrderModule>();

            // Keeps only payment types whose OrderPaymentTypeID is above 2.
            this.rptPaymentType.DataSource = orderModule.GetPaymentType().Where(p => p.OrderPaymentTypeID > 2);
            this.rptPaymentType.DataBind();
        }
    }
}
