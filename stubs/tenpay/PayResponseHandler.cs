// Stand-in for tenpay.PayResponseHandler of the Tenpay SDK (outside code).
// Written from its caller (src/NetPay/Tenpay_return.aspx.cs), not from the vendor SDK.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace tenpay
{
    public class PayResponseHandler
    {
        private HttpContext context;
        private string key;
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        /// <summary>Takes the parameters of the callback from the query string and the posted form.</summary>
        public PayResponseHandler(HttpContext context)
        {
            this.context = context;
            foreach (NameValueCollection collection in new NameValueCollection[] { context.Request.QueryString, context.Request.Form })
            {
                foreach (string name in collection.AllKeys)
                {
                    if (name != null)
                    {
                        parameters[name] = collection[name];
                    }
                }
            }
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        /// <summary>The value of the parameter, "" when absent.</summary>
        public string getParameter(string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>True when the sign parameter matches the signature of the other parameters.</summary>
        public bool isTenpaySign()
        {
            return string.Equals(getParameter("sign"), TenpayUtil.CreateSign(parameters, key), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Sends the browser to the result page.</summary>
        public void doShow(string showUrl)
        {
            context.Response.Redirect(showUrl);
        }
    }
}
