/*
 * Works out where the register page should send the user back to: the referring page when it lies
 * under the application root and is not login.aspx, otherwise an empty string, with a ReturnUrl
 * query value overriding both.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.WebUI;
using Dalravik.WebUI.WebControl;
using Dalravik.Framework.Web;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia
{
    public partial class Register : PageBase
    {
        protected string BackUrl { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            string rootPath = VirtualPathUtility.ToAbsolute("~/");

            BackUrl = string.Empty;
            if (Request.UrlReferrer != null)
            {
                if (Request.UrlReferrer.AbsolutePath.StartsWith(rootPath))
                {
                    // The file-name check ignores case, so a referrer of /Login.aspx?x=1 leaves
                    // BackUrl empty.
                    if (VirtualPathUtility.GetFileName(Request.UrlReferrer.AbsolutePath).ToLower() != "login.aspx")
                    {
                        BackUrl = Request.UrlReferrer.PathAndQuery;
                    }
                }
            }

            //如果Login.aspx传进来的参数ReturnUrl有值时，直接赋值给BackUrl
            if (!string.IsNullOrEmpty(Request.QueryString["ReturnUrl"]))
            {
                BackUrl = Request.QueryString["ReturnUrl"];
            }
        }
    }
}
