/*
 * Builds a signed request for the Alipay gateway's authorize service with a quick-login target.
 * The constructor fixes the parameter set and computes its signature once. Create_url and
 * Build_postform then render that same parameter set, signature and sign type, either as a GET
 * link or as a POST form of hidden fields. Both renderers only read the fields, so they can be
 * called in any order and more than once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
		
namespace AlipayClass
{
	/// <summary>
	/// 类名：ALipayService
	/// 功能：支付宝外部服务接口访问类
	/// 详细：该类是请求、通知返回两个文件所调用的公用文件，对请求、通知返回两个文件中提供公用函数
	/// 版本：3.2
	/// 日期：2011-03-25
	/// 说明：
	/// 以下代码只是为了方便商户测试而提供的样例代码，商户可以根据自己网站的需要，按照技术文档编写,并非一定要使用该代码。
	/// </summary>
	public class AlipayService
	{			
		/// <summary>
		/// key, input_charset and sign_type must not be null, because Trim, ToLower and ToUpper are
		/// called on them; the charset is lowered before it enters the signed parameters.
		/// </summary>
		public AlipayService(string partner ,string return_url,string email , string key, string input_charset, string sign_type)
		{
			gateway = "https://mapi.alipay.com/gateway.do?";		//获取远程服务地址			
			_key = key.Trim();													//获取交易安全校验码
			_input_charset = input_charset.ToLower();					//获取字符编码格式
			_sign_type = sign_type.ToUpper();							//获取签名方式
			
			//把请求参数打包成数组
			SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();
			sParaTemp.Add("service", "alipay.auth.authorize");
			sParaTemp.Add("partner", partner);
			sParaTemp.Add("return_url", return_url);
			sParaTemp.Add("email", email);
			sParaTemp.Add("_input_charset", _input_charset);
			sParaTemp.Add("target_service", "user.auth.quick.login");

			sPara = AlipayFunction.Para_filter(sParaTemp);										//除去数组中的空值和签名参数
			// The signature is computed over the filtered parameters only; sign and sign_type are
			// added later by the renderers, so they never become part of their own signed input.
			mysign = AlipayFunction.Build_mysign(sPara, _key, _sign_type, _input_charset);	//生成签名结果
		}
	
		
        /// <summary>
		/// 生成请求地址
		/// </summary>
		/// <returns>支付宝请求URL</returns>
		public string Create_url()
		{
			string url = gateway;
			string strPara = AlipayFunction.Create_linkstring_urlencode(sPara);
			url = url + strPara + "sign=" +mysign+ "&sign_type=" + _sign_type;
			return url;
		}

        /// <summary>
        /// 建立支付宝form表单
        /// </summary>
        /// <returns></returns>
        public string Build_postform()
        {
            StringBuilder sform = new StringBuilder();
            // The gateway address already ends in '?', so the charset travels in the action's
            // query string while every other parameter goes as a hidden field.
            sform.Append("<form id=\"alipaysubmit\" name=\"alipaysubmit\" action=\"" + gateway + "_input_charset=" + _input_charset + "\" method=\"post\">");
            foreach (KeyValuePair<string, string> temp in sPara)
            {
                sform.Append("<input type=\"hidden\" name=\"" + temp.Key + "\" value=\"" + temp.Value + "\"/>");
            }

            sform.Append("<input type=\"hidden\" name=\"sign\" value=\"" + mysign + "\"/>");
            sform.Append("<input type=\"hidden\" name=\"sign_type\" value=\"" + _sign_type + "\"/></form>");
            sform.Append("<input type=\"button\" name=\"v_action\" value=\"支付宝会员登录\" onClick=\"document.forms['alipaysubmit'].submit();\">");

            return sform.ToString();
        }
        
		string gateway = "";		//网关	
		string _key = "";			//安全校检码
		string _input_charset = "";			//字符编码格式
		string _sign_type = "";				//签名方式
		string mysign = "";					//签名

        Dictionary<string, string> sPara = new Dictionary<string, string>();		//请求参数集合
	}
}
