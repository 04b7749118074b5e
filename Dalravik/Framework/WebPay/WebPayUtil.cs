using System;
using System.Collections;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

namespace Dalravik.Framework.WebPay
{
    /// <summary>
    /// Signing and request forms shared by the bank gateways.
    /// </summary>
    internal static class WebPayUtil
    {
        /// <summary>Address of a gateway from appSettings.</summary>
        public static string GatewayUrl(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>MD5 over UTF-8 of the parts joined by "|" (the merchant key last), 32 uppercase hex characters.</summary>
        public static string Sign(params string[] parts)
        {
            using (MD5 md5 = MD5.Create())
            {
                return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", parts))));
            }
        }

        /// <summary>HMAC-MD5 with the key over UTF-8 of the text, 32 lowercase hex characters.</summary>
        public static string HmacMd5(string key, string text)
        {
            using (HMACMD5 hmac = new HMACMD5(Encoding.UTF8.GetBytes(key)))
            {
                return Hex(hmac.ComputeHash(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
            }
        }

        /// <summary>HTML of a form posting the fields (name, value, name, value...) to the action, and the script submitting it.</summary>
        public static string PostForm(string action, params string[] fields)
        {
            StringBuilder html = new StringBuilder("<form id=\"payForm\" method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(action) + "\">");
            for (int i = 0; i < fields.Length; i += 2)
            {
                html.Append("<input type=\"hidden\" name=\"" + fields[i] + "\" value=\"" + HttpUtility.HtmlAttributeEncode(fields[i + 1]) + "\" />");
            }
            return html.Append("</form><script type=\"text/javascript\">document.getElementById('payForm').submit();</script>").ToString();
        }

        /// <summary>
        /// A gateway's paid answer: marks the order paid when the paid amount (yuan) covers it and answers "S", the order and the amount;
        /// else the reason.
        /// </summary>
        public static ArrayList Paid(string orderID, string amount)
        {
            OrderModule module = new OrderModule();
            int id;
            decimal paid;
            Order order = int.TryParse(orderID, out id) ? module.GetOrder(id) : null;
            if (order == null || !decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out paid) || paid < order.PayAmount)
            {
                return new ArrayList { "订单或支付金额不正确！" };
            }
            module.UpdatePaymentStatus(id, DateTime.Now);
            return new ArrayList { "S", orderID, amount };
        }

        private static string Hex(byte[] hash)
        {
            StringBuilder hex = new StringBuilder(32);
            foreach (byte b in hash)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }
    }
}
