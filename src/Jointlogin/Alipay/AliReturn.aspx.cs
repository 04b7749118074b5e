/*
 * Handles the browser's return from Alipay joint login. Page_Load gathers the query parameters
 * with GetRequestGet and builds AlipayNotify from them, notify_id and the config values. It
 * continues only when the response text is "true" and the computed signature equals the sign
 * parameter. It then registers a new member for the Alipay user id and records the joint-login
 * link, or signs in an existing one, and redirects to target_url or the site home. With no
 * parameters or a failed check the page does nothing and renders empty.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Dalravik.DB;
using Dalravik.DB.Entity;
using Dalravik.Framework.Web;
using Dalravik.Framework.BizModule;
using Dalravik.Framework;

namespace ElroVia.Jointlogin.Alipay
{
    public class AliReturn : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            SortedDictionary<string, string> sArray = GetRequestGet();
            AlipayClass.AlipayConfig config = new AlipayClass.AlipayConfig();
            //合作身份者ID，以2088开头的16位纯数字
            string partner = config.Partner;
            //商户的私钥
            string key = config.Key;
            //字符编码格式 目前支持 gb2312 或 utf-8
            string input_charset = config.Input_charset;
            //加密方式 不需修改
            string sign_type = config.Sign_type;
            //访问模式,根据自己的服务器是否支持ssl访问，若支持请选择https；若不支持请选择http
            string transport = config.Transport;
            //非页面跳转同步通知页面
            if (sArray.Count > 0)//判断是否有带返回参数
            {
                AlipayClass.AlipayNotify aliNotify = new AlipayClass.AlipayNotify(sArray, Request.QueryString["notify_id"], partner, key, input_charset, sign_type, transport);
                string verifyResult = aliNotify.ResponseTxt;
                //获取支付宝的反馈参数
                string sign = Request.QueryString["sign"];
                //生成签名结果
                string mysign = aliNotify.Mysign;

                // 校验支付宝返回的数据是否正确
                if (verifyResult == "true" && sign == mysign)
                {
                    string aliUserID = Request.QueryString["user_id"];//用户 ID - 支付宝
                    string email = Request.QueryString["email"];//用户邮箱
                    string userType = Request.QueryString["user_type"];//用户类型
                    string userStatus = Request.QueryString["user_status"];//用户状态
                    string realName = Request.QueryString["real_name"];//真实姓名
                    string gender = Request.QueryString["gender"];//性别
                    string tel = Request.QueryString["phone"];//常用电话
                    string mobile = Request.QueryString["mobile"];//常用手机
                    string province = Request.QueryString["province"];//身份证所在省
                    string city = Request.QueryString["city"];//身份证所在市
                    string address = Request.QueryString["address"];//地址
                    string zip = Request.QueryString["zip"];//邮编

                    //添加支付宝授权Session
                    if (!String.IsNullOrEmpty(Request.QueryString["token"]))
                        Session[Dalravik.Framework.Web.SessionName.AlipayTokenName] = Request.QueryString["token"];

                    ElroVia.WebService.MemberWebService memberWebService = new WebService.MemberWebService();

                    UserInforModule userInfoM = BizModule.CreateModule<UserInforModule>();

                    // The local login name is built from the Alipay user id alone, so the same id
                    // always maps to the same account.
                    string email1 = aliUserID + "_alipay@dalravik.com";
                    // The account's password comes from the Alipay user id and the merchant key, which only this site knows.
                    string password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(aliUserID + key, "MD5");
                    string customer = "Alipay";

                    //检查是否存在联合登录表，没有存在即新增用户
                    if (!userInfoM.ExistsJointUser(customer, aliUserID))
                    {
                        //获取注册状态
                        if (memberWebService.Register(realName, password, email1) == 0)
                        {
                            // Written only when Register returns 0. On any other result no cookie
                            // or joint-user row is stored, so the next return for this id takes
                            // the registration path again.
                            Page.Response.Cookies.Add(new HttpCookie("DalravikMember", HttpUtility.UrlEncode(email1)));
                            userInfoM.InsertJointUser(customer, aliUserID, email1, realName, gender, tel, mobile);
                        }
                    }
                    else
                    {
                        // An id already in the joint-user table is passed to Signup with the same
                        // derived email and password used at registration.
                        memberWebService.Signup(email1, password);
                    }


                    //target_url如果返回的平台地址，跳转平台进行平台授权账号登录
                    if (!String.IsNullOrEmpty(Request.QueryString["target_url"]))
                    {
                        CPSPartnerModule cpsModule = BizModule.CreateModule<CPSPartnerModule>();
                        // Writes a CPS cookie with fixed arguments and the Business cookie type
                        // before leaving the page.
                        cpsModule.WriteCPSCookie("666888", "etao", (int)CpsCookieType.Business);

                        // Response.Redirect with one argument ends the response, so nothing after
                        // this runs.
                        Response.Redirect(Request.QueryString["target_url"]);
                    }
                    else
                        Response.Redirect("http://www.dalravik.com");

                }
            }
        }

        //获取支付宝返回到指定页面URL的所有参数
        public SortedDictionary<string, string> GetRequestGet()
        {
            // Copies every named query parameter into a SortedDictionary ordered by the default
            // string comparer. Keys that are null, from a bare value with no name, are skipped. A
            // repeated name appears once in AllKeys and its values come back comma-joined, so Add
            // never sees a duplicate: ?b=2&a=1&a=3 gives a = "1,3" and b = "2".
            int i = 0;
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Get value into NameValueCollection variable.
            coll = Request.QueryString;

            // Get names of all keys into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                if (requestItem[i] != null)
                    sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }

            return sArray;
        }
    }
};
