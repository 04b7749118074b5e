// Stand-in for the remote payment providers' services (Alipay notify_id verification, Tenpay gateway), which this
// site must not reach. Point the appSettings AlipayVerifyUrl and TenpayGatewayUrl at a page served by this handler:
// it always answers "false" (not verified / not paid).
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
