/*
 * Application-wide event handlers, of which only the error handler has a body. It catches any
 * unhandled exception from a request and discards the partial response. It logs the exception
 * together with the request headers, client address and user name, then renders the error page
 * within the same request. The stored exception lets that page read what went wrong.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Text;
using NLog;


namespace ElroVia
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// One static logger shared by all requests, which NLog names after this class.
        /// </summary>
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        protected void Application_Start(object sender, EventArgs e)
        {
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {
            Exception error = Server.GetLastError();
            // Clearing the error stops ASP.NET from showing its own error page, and clearing the
            // response drops any output already buffered, so only the error page is sent.
            Server.ClearError();
            Response.Clear();
            // The error page is reached through Server.Transfer in the same request, so it can
            // read the original exception from the request items under this key.
            HttpContext.Current.Items.Add("HttpRequest.Error", error);

            // Page exceptions reach this handler wrapped in HttpUnhandledException; unwrapping
            // logs the real cause rather than the wrapper.
            Exception exception = error;
            //如果是"下级异常"，则找到"下级异常"。
            if (error.InnerException != null && exception is System.Web.HttpUnhandledException)
            { 
                exception = error.InnerException; 
            }

            StringBuilder exceptionMessageBuilder = new StringBuilder();

            exceptionMessageBuilder.AppendLine("--------------- error exception ---------------");
            exceptionMessageBuilder.AppendLine(exception.GetType().FullName);
            exceptionMessageBuilder.AppendLine(exception.Message);
            exceptionMessageBuilder.AppendLine(Request.RawUrl + "|" + exception.Source);
            exceptionMessageBuilder.AppendLine(exception.StackTrace);

            exceptionMessageBuilder.AppendLine("--------------- request headers ---------------");
            for (int i = 0; i < Request.Headers.Count; i++)
            {
                string headerName = Request.Headers.GetKey(i);
                // Cookie and Authorization values are written as *** so session tokens and
                // credentials do not end up in the log file.
                bool isSensitive = string.Equals(headerName, "Cookie", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(headerName, "Authorization", StringComparison.OrdinalIgnoreCase);
                exceptionMessageBuilder.AppendFormat("{0}={1}", headerName, isSensitive ? "***" : Request.Headers[i]);
                exceptionMessageBuilder.AppendLine();
            }

            // The last log line is the client address and the signed-in user's name, left empty
            // after the bar for anonymous requests.
            exceptionMessageBuilder.AppendFormat("{0}|{1}", Request.UserHostAddress, HttpContext.Current.User != null && HttpContext.Current.User.Identity.IsAuthenticated ? HttpContext.Current.User.Identity.Name : "");
            exceptionMessageBuilder.AppendLine();

            //记录错误日志文件
            _logger.Error(exceptionMessageBuilder.ToString());

            // Transfer runs the error page on the server without a redirect, so the browser keeps
            // the failing URL.
            Server.Transfer("~/error.aspx");

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
