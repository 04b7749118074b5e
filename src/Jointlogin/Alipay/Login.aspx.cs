/*
 * Starts a sign-in through Alipay. It reads the partner id, key, return URL, charset and signature
 * type from the Alipay configuration and builds the sign-in request URL with the Alipay service
 * class. It then sends the browser there. Any ReturnUrl in the query is carried on the callback
 * address.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ElroVia.Jointlogin.Alipay
{
    public partial class Login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //生成登录时的请求链接
            AlipayClass.AlipayConfig config = new AlipayClass.AlipayConfig();

            //合作身份者ID
            string partner = config.Partner;
            //交易安全检验码
            string key = config.Key;

            string return_url = config.Return_url;
            if (!string.IsNullOrEmpty(Request.QueryString["ReturnUrl"])) {
                // The return target is URL-encoded so it survives as a single query value, e.g.
                // /Customer/Order.aspx becomes ?ReturnUrl=%2fCustomer%2fOrder.aspx on the callback
                // address.
                return_url = return_url + "?ReturnUrl=" + HttpUtility.UrlEncode(Request.QueryString["ReturnUrl"]);
            }
            string input_charset = config.Input_charset;
            //商户签名算法类型
            string sign_type = config.Sign_type;
            //默认支付宝
            string bank_code = "";

            // The empty bank code is passed through unchanged to the request builder.
            AlipayClass.AlipayService aliService =
                                    new AlipayClass.AlipayService(partner, return_url, bank_code, key, input_charset, sign_type);

            // 得到请求路径

            string url = aliService.Create_url();
            // The generated URL carries the signed sign-in request to Alipay.
            Response.Redirect(url);
            Response.End();
        }
    }
}
