/*
 * Weekly ranking page: on first load it fetches the girls ranked between this Monday at midnight
 * and this Sunday at 23:59:59, showing the first three in rptList and the rest in rptListAll. The
 * week bounds come from the static helpers, which treat Monday as the first day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
namespace ElroVia.girl
{
    /// <summary>
    /// 每周排行
    /// </summary>
    public partial class WeekList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Title = "排行榜,后玛特寻找最会省钱的网购美女,评选火热进行中!";
            if (!Page.IsPostBack)
            {
                GirlModule girlModule = BizModule.CreateModule<GirlModule>();
                IList<Dalravik.DB.Entity.Girl> weekList = girlModule.GetWeekList(GetMondayDate(), GetSundayDate());
                rptList.DataSource = weekList.Take(3);
                rptList.DataBind();
                rptListAll.DataSource = weekList.Skip(3);
                rptListAll.DataBind();
            }
        }
        /// <summary>
        /// 获取本周周一日期
        /// </summary>
        /// <returns></returns>
        public static DateTime GetMondayDate()
        {
            return GetMondayDate(DateTime.Now).Date;
        }

        /// <summary>
        /// 获取本周周日日期
        /// </summary>
        /// <returns></returns>
        public static DateTime GetSundayDate()
        {
            // The time of day is dropped and 23:59:59 is added, so the range ends at 23:59:59 on
            // Sunday.
            DateTime date = GetSundayDate(DateTime.Now);
            date = date.Date;
            //获取当天的最后时间
            return date.Add(TimeSpan.Parse("23:59:59"));
        }

        /// <summary>
        /// 获取某一日期的周一日期
        /// </summary>
        public static DateTime GetMondayDate(DateTime someDate)
        {
            // DayOfWeek counts Sunday as 0, so Sunday maps to 6 and steps back to the previous
            // Monday; a Wednesday gives 3 - 1 = 2 days back.
            int i = (int)someDate.DayOfWeek - 1;
            if (i == -1)        //老外把周日作为每周第一天
                i = 6;
            TimeSpan ts = new TimeSpan(i, 0, 0, 0);
            return someDate.Subtract(ts);
        }

        /// <summary>
        /// 获取某一日期的周日日期
        /// </summary>
        public static DateTime GetSundayDate(DateTime someDate)
        {
            // Sunday itself adds 0 days, and a Thursday (4) adds 7 - 4 = 3, so Monday and Sunday
            // always bracket the same week.
            int i = (int)someDate.DayOfWeek;
            if (i != 0)
                i = 7 - i;
            TimeSpan ts = new TimeSpan(i, 0, 0, 0);
            return someDate.Add(ts);
        }
    }
}
