/*
 * A seckill promotion page. Its protected fields hold the server clock's components and fixed
 * product and seckill ids for the markup, and the first load sets the page title through
 * PageTitleMeta.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using ElroVia.Product;
using System.Data;

using Dalravik.DB;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework;

namespace ElroVia.Promotion
{
    public class PromotionSecKill : Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// Each field reads DateTime.Now separately when the page object is built, so values read
        /// across a second boundary can mix two moments.
        /// </summary>
        protected int year = DateTime.Now.Year;
        protected int month = DateTime.Now.Month;
        protected int day = DateTime.Now.Day;
        protected int hour = DateTime.Now.Hour;
        protected int min = DateTime.Now.Minute;
        protected int sec = DateTime.Now.Second;

        protected int productId=21223;
        protected int secKillId = 1;
        protected int canSub = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                PageTitleMeta(this, "e路激情，手机天天秒！");
            }
        }

        private DataTable dtLeveProduct;
    }
}
