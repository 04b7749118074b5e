/*
 * Holds the Alipay gateway account settings as static read-only fields. Get-only static properties
 * hand them out, so callers can read the partner ID, security key and seller account but cannot
 * change them at run time.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Config 的摘要说明
/// </summary>
namespace Alipay.Gateway
{
    /// <summary>
    /// Every value is fixed when the type is first used, so changing an account means editing the
    /// field initializers here and rebuilding.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 合作身份者ID，签约账号，以2088开头由16位纯数字组成的字符串，查看地址：https://b.alipay.com/order/pidKey.htm
        /// </summary>
        private static readonly string partner = "YOUR_PARTNER_ID";

        /// <summary>
        /// 交易安全检验码，由数字和字母组成的32位字符串，查看地址：https://b.alipay.com/order/pidKey.htm
        /// </summary>
        private static readonly string key = "YOUR_SECURITY_KEY";

        /// <summary>
        /// 签约支付宝账号或卖家支付宝帐户
        /// </summary>
        private static readonly string seller_email = "seller@shop.example";

        /// <summary>
        /// 合作身份者ID，以2088开头的16位纯数字，查看地址：https://b.alipay.com/order/pidKey.htm
        /// </summary>
        public static string Partner { get { return partner; } }

        /// <summary>
        /// 交易安全检验码，由数字和字母组成的32位字符串，查看地址：https://b.alipay.com/order/pidKey.htm 
        /// </summary>
        public static string Key { get { return key; } }

        /// <summary>
        /// 支付宝账号，即邮箱
        /// </summary>
        public static string Seller_Email { get { return seller_email; } }
    }
}
