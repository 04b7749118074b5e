/*
 * Answers a posted arithmetic check with the plain text "ok" or "fail". CheckCalResult compares
 * the form field calResult with the answer stored in session. It fails when either is missing. On
 * a match it sets a second session entry to "ok".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Web;
using Dalravik.Framework.Member;

namespace ElroVia.Promotion
{
    public class PromotionSeckillCalVal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CheckCalResult();
        }

        /// <summary>
        /// 检查提交的计算结果是否正确
        /// </summary>
        public void CheckCalResult()
        {
            Response.ContentType = "text/plain";
            Response.ClearContent();
            // no-cache keeps a browser or proxy from reusing an earlier "ok" or "fail" reply.
            Response.CacheControl = "no-cache";

            //检查提交的数据
            if (string.IsNullOrEmpty(Request.Form["calResult"]))
            {
                Response.Write("fail");
            }
            else if (HttpContext.Current.Session[SessionName.ValiCalResultSessionName] == null)
            {
                Response.Write("fail");
            }
            else if (HttpContext.Current.Session[SessionName.ValiCalResultSessionName].ToString() != Request.Form["calResult"])
            {
                // A wrong answer spends the sum: the next try answers a new one.
                HttpContext.Current.Session.Remove(SessionName.ValiCalResultSessionName);
                Response.Write("fail");
            }
            else
            {
                // A correct answer leaves the stored answer in place, so the same value passes
                // again until that session entry is removed.
                Session[SessionName.ValiCalResultOKSessionName] = "ok";
                Response.Write("ok");
            }
        }

    }
}
