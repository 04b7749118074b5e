/*
 * Picks which error panel to show from the exception stored in Context.Items["HttpRequest.Error"].
 * A BeanException, either the stored exception or its direct inner exception, shows its message in
 * lblError; any other exception shows the generic panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalravik.Framework.BizModule;

namespace ElroVia
{
    public partial class Error : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //通过HttpContext.Current.Items["HttpRequest.Error"]来获取该异常对象
            Exception ex = Context.Items["HttpRequest.Error"] as Exception;
            // With no stored exception, both placeholders keep the visibility given in the markup.
            if (ex != null)
            {
                //如果是BeanException,则将具体的异常信息显示出来
                if (ex is BeanException)
                {
                    phGenError.Visible = false;
                    phBeanError.Visible = true;
                    lblError.Text = ex.Message;
                }
                else if (ex.InnerException != null && ex.InnerException is BeanException)
                {
                    // Only one level of InnerException is checked; a BeanException nested deeper
                    // shows the generic panel.
                    phGenError.Visible = false;
                    phBeanError.Visible = true;
                    lblError.Text = ex.InnerException.Message;
                }
                else
                {
                    phGenError.Visible = true;
                    phBeanError.Visible = false;
                }
            }

        }


    }
}
