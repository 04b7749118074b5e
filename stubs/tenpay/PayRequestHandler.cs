// Stand-in for tenpay.PayRequestHandler of the Tenpay SDK (outside code).
// Written from its caller (src/Product/SubmitOrder.aspx.cs), not from the vendor SDK.
// The gateway URL comes from the appSetting TenpayGatewayUrl (this machine), never Tenpay.
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;

namespace tenpay
{
    public class PayRequestHandler
    {
        private HttpContext context;
        private string key;
        private string gateUrl;
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        public PayRequestHandler(HttpContext context)
        {
            this.context = context;
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        public void init()
        {
            gateUrl = ConfigurationManager.AppSettings["TenpayGatewayUrl"];
            parameters.Clear();
        }

        public void setParameter(string name, string value)
        {
            parameters[name] = value;
        }

        /// <summary>The gateway URL with the parameters (URL-encoded, UTF-8) and their sign.</summary>
        public string getRequestURL()
        {
            StringBuilder url = new StringBuilder(gateUrl);
            url.Append(gateUrl.Contains("?") ? "&" : "?");
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                url.Append(pair.Key).Append("=").Append(HttpUtility.UrlEncode(pair.Value, Encoding.UTF8)).Append("&");
            }
            url.Append("sign=").Append(TenpayUtil.CreateSign(parameters, key));
            return url.ToString();
        }
    }
}
