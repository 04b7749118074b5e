// Stand-in for the remote payment providers' services (Alipay notify_id verification, the Tenpay and bank gateways), which
// this site must not reach. Web.config serves every ~/StandIn/* url with it, where the appSettings AlipayVerifyUrl and
// *GatewayUrl point: it always answers "false" (not verified / not paid).
using System.Web;

namespace StandIn
{
    public class NotVerifiedHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write("false");
        }
    }
}
