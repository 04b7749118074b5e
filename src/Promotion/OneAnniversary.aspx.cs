/*
 * Shows a time-limited sale page. On first load it loads one data set whose first table holds the
 * sale's start and end times, whose second holds its sale groups, and whose third holds the
 * products. It fills three repeaters with the products of the first three groups. The public
 * fields are set here for the page markup to read; panicbuyType and panicDate switch from counting
 * down to the start to counting down to the end once the start time has passed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.BizModule;
using System.Data;

namespace ElroVia.Promotion
{
    public partial class OneAnniversary :Dalravik.WebUI.PageBase
    {
        /// <summary>
        /// 抢购状态 1为未开始 2为已开始
        /// </summary>
        public int panicbuyType = 1;
        /// <summary>
        /// 抢购倒计时时间
        /// </summary>
        public DateTime panicDate;

        /// <summary>
        /// 抢购开始时间
        /// </summary>
        public DateTime startDate;

        /// <summary>
        /// 抢购结束时间
        /// </summary>
        public DateTime endDate;

        /// <summary>
        /// 商品列表
        /// </summary>
        DataTable dtList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                ArticleModule halfyearNew = BizModule.CreateModule<ArticleModule>();
                // The set is expected to have at least three tables whenever the first table has
                // rows, since Tables[1] and Tables[2] are indexed without a count check.
                DataSet dsHalfProduct = halfyearNew.GetHalfProduct(1);
                if (dsHalfProduct.Tables.Count > 0)
                {
                    if (dsHalfProduct.Tables[0].Rows.Count > 0)
                    {
                        DataTable dtHalfProduct = dsHalfProduct.Tables[0];
                        // Only the first row supplies the dates; the direct casts require non-null
                        // DateTime columns.
                        startDate = (DateTime)dtHalfProduct.Rows[0]["StartDate"];
                        endDate = (DateTime)dtHalfProduct.Rows[0]["EndDate"];
                        panicDate = startDate;
                        // A sale starting at 10:00 and viewed at 09:30 keeps panicDate at 10:00
                        // and type 1; viewed at 10:00 or later it switches to the end time and
                        // type 2.
                        if (startDate <= DateTime.Now)
                        {
                            panicDate = endDate;
                            panicbuyType = 2;
                        }
                        // dtList must be assigned before BindHalfProduct runs, because the queries
                        // there read this field rather than the table in the passed data set.
                        dtList = dsHalfProduct.Tables[2];//商品列表
                        BindHalfProduct(dsHalfProduct);
                    }
                }
            }
        }

        private void BindHalfProduct(DataSet dsHalfProduct)
        {
            // Counts group rows from 1, so the first, second and third rows of Tables[1] go to
            // rptOneYuan, rptEightYuan and rptEighteenYuan in that order. Rows after the third are
            // read but bound to nothing, and with fewer than three rows the remaining repeaters
            // stay unbound.
            int Times = 1;
            foreach (DataRow dataRw in dsHalfProduct.Tables[1].Rows)
            {
                if (Times == 1)
                {
                    // The query is deferred and runs when DataBind enumerates it; it keeps
                    // products whose GroupID equals the current row's SaleGroupID and sorts them
                    // by ListOrderID.
                    rptOneYuan.DataSource = (from p in dtList.AsEnumerable()
                                             where Convert.ToInt32(p["GroupID"]) == Convert.ToInt32(dataRw["SaleGroupID"]) 
                                             orderby p["ListOrderID"]
                                             select new 
                                             {
                                                 // Column values are passed through as raw objects,
                                                 // so DBNull reaches the template unchanged; only
                                                 // TotalQuantity is converted to int.
                                                 ProductID =p["ProductID"],
                                                 ProductName = p["ProductName"],
                                                 ProductDesc = p["ProductDesc"],
                                                 MarketPrice = p["MarketPrice"], 
                                                 SalePromotionPrice = p["SalePromotionPrice"], 
                                                 Size220 = p["Size220"], 
                                                 inverntory = p["inverntory"], 
                                                 SaleType = p["SaleType"], 
                                                 AllowQuantity = p["AllowQuantity"],
                                                TotalQuantity = Convert.ToInt32(p["TotalQuantity"])
                                             }
                                               );
                    rptOneYuan.DataBind();
                }
                if (Times == 2)
                {
                    // Same filter and projection as the first repeater, applied to the second
                    // group's SaleGroupID.
                    rptEightYuan.DataSource = (from p in dtList.AsEnumerable()
                                               where Convert.ToInt32(p["GroupID"]) == Convert.ToInt32(dataRw["SaleGroupID"]) 
                                               orderby p["ListOrderID"]
                                               select new
                                               {
                                                   ProductID = p["ProductID"],
                                                   ProductName = p["ProductName"],
                                                   ProductDesc = p["ProductDesc"],
                                                   MarketPrice = p["MarketPrice"],
                                                   SalePromotionPrice = p["SalePromotionPrice"],
                                                   Size220 = p["Size220"],
                                                   inverntory = p["inverntory"],
                                                   SaleType = p["SaleType"],
                                                   AllowQuantity = p["AllowQuantity"],
                                                   TotalQuantity = Convert.ToInt32(p["TotalQuantity"])
                                               }
                                               );
                    rptEightYuan.DataBind();
                }
                if (Times == 3)
                {
                    // Third group, with the same filter and projection.
                    rptEighteenYuan.DataSource = (from p in dtList.AsEnumerable()
                                                  where Convert.ToInt32(p["GroupID"]) == Convert.ToInt32(dataRw["SaleGroupID"]) 
                                                  orderby p["ListOrderID"]
                                                  select new
                                                  {
                                                      ProductID = p["ProductID"],
                                                      ProductName = p["ProductName"],
                                                      ProductDesc = p["ProductDesc"],
                                                      MarketPrice = p["MarketPrice"],
                                                      SalePromotionPrice = p["SalePromotionPrice"],
                                                      Size220 = p["Size220"],
                                                      inverntory = p["inverntory"],
                                                      SaleType = p["SaleType"],
                                                      AllowQuantity = p["AllowQuantity"],
                                                      TotalQuantity = Convert.ToInt32(p["TotalQuantity"])
                                                  }
                                              );
                    rptEighteenYuan.DataBind();
                }
                Times++;
            }
        }
    }
}
