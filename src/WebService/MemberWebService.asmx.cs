/*
 * Script-callable web service for member accounts, covering login, logout, registration, name
 * lookup, password change and reset, and CPS referral scoring. Login and registration finish in
 * SetMemberCookies, which issues the encrypted forms-authentication cookie plus plain cookies
 * holding user name, email and user ID. RemoveMemberCookies expires those plain cookies and is
 * paired with FormsAuthentication.SignOut both in Signout and in the Logout handler. Input is
 * checked against the memberRule rules from ValidManager before the Membership calls.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using Dalravik.Framework.ValidManager;

using Dalravik.Framework.BizModule;

using Dalravik.Framework.Member;

namespace ElroVia.WebService
{
    /// <summary>
    /// MemberWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
     [System.Web.Script.Services.ScriptService]
    public class MemberWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// 设置Cookies
        /// </summary>
        /// <param name="userName"></param>
        protected void SetMemberCookies(string userName)
        {
            try
            {
                // userName must name an existing Membership user. The profile row for the same
                // name supplies the numeric UserID used in both the ticket and the UserID cookie.
                System.Web.Security.MembershipUser mUser = Membership.GetUser(userName);
                UserInforModule module = new UserInforModule();

                System.Data.DataRow row = module.GetUserInfo(0, mUser.UserName);

                MemberTicket mTicket = new MemberTicket((int)row["UserID"], mUser.UserName, mUser.Email);
                FormsAuthenticationTicket ticket = mTicket.CreateFormsAuthenticationTicket(false);
                // Encrypting the ticket and storing it under FormsCookieName is what lets forms
                // authentication recognise the member on later requests.
                string encryptedTicket = FormsAuthentication.Encrypt(ticket);

                HttpContext.Current.Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket));

                // The user name is stored URL-encoded, so readers must decode it, while the email
                // cookie is written as is. None of these cookies sets an expiry, so they last for
                // the browser session.
                HttpCookie cook = new HttpCookie("DalravikMember", HttpUtility.UrlEncode(mUser.UserName));
                HttpContext.Current.Response.Cookies.Add(cook);

                HttpCookie cookEmail = new HttpCookie("DalravikMemberEmail", mUser.Email);
                HttpContext.Current.Response.Cookies.Add(cookEmail);

                HttpCookie cookUserID = new HttpCookie("UserID", row["UserID"].ToString());
                HttpContext.Current.Response.Cookies.Add(cookUserID);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 移除Cookies
        /// </summary>
        internal static void RemoveMemberCookies()
        {
            // A cookie is expired by sending one of the same name dated yesterday. The
            // forms-authentication cookie is not touched here, so callers must also call
            // FormsAuthentication.SignOut.
            HttpContext.Current.Response.Cookies.Add(new HttpCookie("DalravikMember") { Expires = DateTime.Now.AddDays(-1.0d) });
            HttpContext.Current.Response.Cookies.Add(new HttpCookie("DalravikMemberEmail") { Expires = DateTime.Now.AddDays(-1.0d) });
            HttpContext.Current.Response.Cookies.Add(new HttpCookie("UserID") { Expires = DateTime.Now.AddDays(-1.0d) });
        }
        /// <summary>
        /// 登录验证
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [WebMethod]
        public bool Signup(string userName, string password)
        {


            // Despite its name this is the login method. It returns false for any rule failure, a
            // CheckLogin refusal, an unknown email or a wrong password, and sets cookies only when
            // all checks pass.
            ValidResult userNameResult = ValidManager.GetRule("memberRule", "userName").Valid(userName);
            ValidResult passwordResult = ValidManager.GetRule("memberRule", "password").Valid(password);

            if (!userNameResult.Result || !passwordResult.Result)
            {
                return false;
            }
            else
            {

                UserInforModule module = BizModule.CreateModule<UserInforModule>();
                if (!module.CheckLogin(userName))
                    return false;


                // A name containing @ is treated as an email and replaced by the matching
                // account's user name before the password check.
                if (userName.IndexOf("@") != -1)
                {
                    userName = Membership.GetUserNameByEmail(userName);
                    if (string.IsNullOrEmpty(userName))
                        return false;
                }

                if (!Membership.ValidateUser(userName, password))
                    return false;


                MembershipUser mUser = Membership.GetUser(userName);


                // Cookies are written only after ValidateUser succeeds, and SetMemberCookies
                // reloads the user by name.
                SetMemberCookies(userName);

                return true;
            }

        }


        /// <summary>
        /// 退出登录
        /// </summary>
        [WebMethod]
        public void Signout()
        {
            // Both kinds of login cookie are removed; leaving out either call would keep part of
            // the login in place.
            RemoveMemberCookies();
            FormsAuthentication.SignOut();
        }

        /// <summary>
        /// 注册新会员
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="email"></param>
        /// <param name="vldcodeinput"></param>
        /// <returns>0注册成功 1会员已存在或创建失败 2没有通过验证码</returns>
        [WebMethod(EnableSession=true)]
        public int Register(string userName, string password, string email, string vldcodeinput)
        {
            ValidResult userNameResult = ValidManager.GetRule("memberRule","userName").Valid(userName);
            ValidResult passwordResult = ValidManager.GetRule("memberRule","password").Valid(password);
            ValidResult emailResult = ValidManager.GetRule("memberRule","email").Valid(email);
            // The captcha is checked before the field rules: a missing session code or any
            // mismatch, compared case-sensitively, returns 2. Reading Session works only because
            // this WebMethod enables session state.
            if (HttpContext.Current.Session["AuthenticationCode"] == null || vldcodeinput != HttpContext.Current.Session["AuthenticationCode"].ToString())
            {
                return 2;
            }
            else
            {
                // Field rule failures throw ValidException instead of returning a code. When
                // several fields fail, the later assignment wins, so with a bad user name and a
                // bad email the email's error is reported.
                if (!userNameResult.Result || !passwordResult.Result || !emailResult.Result)
                {
                    string result = string.Empty;
                    result = !userNameResult.Result ? userNameResult.Error : result;
                    result = !passwordResult.Result ? passwordResult.Error : result;
                    result = !emailResult.Result ? emailResult.Error : result;

                    throw new ValidException(result);

                }
                else
                {

                    MembershipUser mUserCheckName;
                    string strUserName;
                    Exception ex;
                    try
                    {
                        // Returns 1 if the user name is already taken or the email already belongs
                        // to an account; either way nothing is created.
                        mUserCheckName = Membership.GetUser(userName);
                        if (mUserCheckName != null)
                        {
                            return 1;
                        }
                        strUserName = Membership.GetUserNameByEmail(email);
                        if (!string.IsNullOrEmpty(strUserName))
                        {
                            return 1;
                        }

                    }
                    catch (Exception e)
                    {
                        ex = e;
                        throw ex;
                    }
                    try
                    {
                        // A null result also returns 1. On success the profile record is added and
                        // cookies are set, which signs the new member in at once.
                        MembershipUser mUserCreate = Membership.CreateUser(userName, password, email);
                        if (mUserCreate == null)
                        {
                            return 1;
                        }
                        else
                        {
                            UserInforModule userModule = new UserInforModule();
                            userModule.AddUserInfo(userName, email, 1);
                            SetMemberCookies(mUserCreate.UserName);
                            // A solved captcha registers one member only.
                            HttpContext.Current.Session.Remove("AuthenticationCode");
                        }
                    
                    }
                    catch (Exception ex2)
                    {
                        ex = ex2;
                        throw ex;
                    }

                    // 0 is reached only after the account, the profile record and the cookies are
                    // all in place.
                    return 0;
                }
            }
        }

        /// <summary>
        /// 注册新会员
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="email"></param>
        /// <returns>0注册成功 1会员已存在或创建失败</returns>
        public int Register(string userName, string password, string email)
        {

            // Same flow and codes as the captcha overload, minus the captcha step and code 2. This
            // overload lacks the WebMethod attribute, so it is not exposed as a web method.
            ValidResult userNameResult = ValidManager.GetRule("memberRule","userName").Valid(userName);
            ValidResult passwordResult = ValidManager.GetRule("memberRule","password").Valid(password);
            ValidResult emailResult = ValidManager.GetRule("memberRule","email").Valid(email);

            if (!userNameResult.Result || !passwordResult.Result || !emailResult.Result)
            {
                string result = string.Empty;
                result = !userNameResult.Result ? userNameResult.Error : result;
                result = !passwordResult.Result ? passwordResult.Error : result;
                result = !emailResult.Result ? emailResult.Error : result;

                throw new ValidException(result);

            }

            else
            {
                MembershipUser mUserCheckName;
                string strUserName;
                Exception ex;
                try
                {
                    mUserCheckName = Membership.GetUser(userName);
                    if (mUserCheckName != null)
                    {
                        return 1;
                    }

                    strUserName = Membership.GetUserNameByEmail(email);
                    if (!string.IsNullOrEmpty(strUserName))
                    {
                        return 1;
                    }

                }
                catch (Exception e)
                {
                    ex = e;
                    throw ex;
                }
                try
                {
                    MembershipUser mUserCreate =Membership.CreateUser(userName, password, email);
                    if (mUserCreate == null)
                    {
                        return 1;
                    }
                    else
                    {
                        UserInforModule userModule = new UserInforModule();
                        userModule.AddUserInfo(userName, email, 1);
                        SetMemberCookies(mUserCreate.UserName);
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    throw ex;
                }

                return 0;
            }




        }
        /// <summary>
        /// 效验该用户是不是已经注册为会员
        /// </summary>
        /// <param name="userName"></param>
        /// <returns>是否在数据库中存在该记录如果为真则存在</returns>
        [WebMethod]
        public bool ExitUser(string userName)
        {
            // Returns true when an account with this user name exists; a name the rules reject
            // returns false, the same as an unknown name.
            ValidResult userResult = ValidManager.GetRule("memberRule", "userName").Valid(userName);

            if (!userResult.Result)
                return false;
            else
            {
                MembershipUser mUser = Membership.GetUser(userName);
                return !(mUser == null);
            }


        }
        /// <summary>
        /// 会员修改密码
        /// </summary>
        /// <param name="oldPassword">会员旧密码</param>
        /// <param name="newPassword">会员新密码</param>
        /// <returns>密码修改是会否成功</returns>
        [WebMethod]
        public bool ChangePassword(string oldPassword, string newPassword)
        {

            // The new password is checked against the rules before anything else, and a failure
            // throws rather than returning false.
            ValidResult result = ValidManager.GetRule("memberRule", "password").Valid(newPassword);
            if (!result.Result)
            {
                throw new ValidException(result.Error);
            }

            if (HttpContext.Current == null)
                return false;

            // The parameterless GetUser returns the member of the current request, so only a
            // signed-in member can change a password; anonymous callers get false.
            MembershipUser mUser = Membership.GetUser();

            if (mUser == null)
                return false;
            return mUser.ChangePassword(oldPassword, newPassword);
        }
        [WebMethod]
        public void WriteCPSUser()
        {
            // Scores a registration for CPS referral. With a CPSinfo cookie and a signed-in
            // member, it records the referral and may score against the partner or a
            // partner-specific code; every other path scores the default UserRegCode from app
            // settings.
            UserInfoWebService us = new UserInfoWebService();
            if (HttpContext.Current.Request.Cookies["CPSinfo"] != null)
            {
                int uid = MemberTicket.Current.UserID;
                if (uid != MemberTicket.AnonymousUser.UserID)
                {
                    HttpCookie cpsinfocookie = HttpContext.Current.Request.Cookies["CPSinfo"];
                    Dalravik.DB.Entity.CPSUserInfo UserInfo = new Dalravik.DB.Entity.CPSUserInfo();
                    UserInforModule userModule = BizModule.CreateModule<UserInforModule>();
                    // Missing cookie values fall back to PartnerID 0, Type 1 and the current time.
                    // A present but non-numeric PartnerID or Type, or an unparsable VisitDate,
                    // throws.
                    UserInfo.IntroducerID = cpsinfocookie.Values["PartnerID"] == null ? 0 : int.Parse(cpsinfocookie.Values["PartnerID"]);
                    UserInfo.SourceIP = cpsinfocookie.Values["SourceIP"];
                    UserInfo.SourceURL = cpsinfocookie.Values["SourceURL"];
                    UserInfo.SourceUserID = cpsinfocookie.Values["SourceUserID"];
                    UserInfo.Type = cpsinfocookie.Values["Type"] == null ? (byte)1 : byte.Parse(cpsinfocookie.Values["Type"]);
                    UserInfo.UserID = uid;
                    UserInfo.VisitDate = cpsinfocookie.Values["VisitDate"]==null?DateTime.Now:DateTime.Parse(cpsinfocookie.Values["VisitDate"]);


                    // The referral row is stored only when both source IP and source URL are
                    // present; the scoring below runs either way.
                    if (!string.IsNullOrEmpty(UserInfo.SourceIP) && !string.IsNullOrEmpty(UserInfo.SourceURL))
                    {
                        userModule.InsertCPSUser(UserInfo);
                    }

                    //如果cookie里面包含PartnerID是合作平台


                    if (UserInfo.Type == 1 && UserInfo.IntroducerID != 0)
                    {
                        // A Type 1 cookie with a partner scores the partner's ID and skips the
                        // default code.
                        us.CPSScoreCode(UserInfo.IntroducerID);//注册、cpss评分
                        return;
                    }
                    // CPSRegUserCode holds one partner ID and code as "id:code" and must be set
                    // whenever a Type 2 cookie reaches here. With the setting "12:ABC" and
                    // IntroducerID 12, the prefix "12:" matches and "ABC" is scored; the colon
                    // stops IntroducerID 1 from matching.
                    string regUsercode = System.Configuration.ConfigurationManager.AppSettings["CPSRegUserCode"];
                    if (UserInfo.Type == 2 && regUsercode.StartsWith(UserInfo.IntroducerID + ":"))
                    {
                        us.CPSScoreCode(regUsercode.Substring(UserInfo.IntroducerID.ToString().Length + 1));//视频注册码
                        return;
                    }
                }

            }
            // Reached without the cookie, for anonymous members, and for any cookie not matched
            // above, such as Type 1 with PartnerID 0.
            us.CPSScoreCode(System.Configuration.ConfigurationManager.AppSettings["UserRegCode"]);//正常注册码
        }


        /// <summary>
        /// 会员通过找回密码邮件设置新密码
        /// </summary>
        /// <param name="newPassword">会员的新密码</param>
        /// <param name="guID">会员找回密码的标识</param>
        /// <returns>是否设置密码成功</returns>
        [WebMethod]
        public bool SetNewPassword(string newPassword, string guID)
        {
            // A password the rules refuse leaves the link unused and the old password in place.
            ValidResult result = ValidManager.GetRule("memberRule", "password").Valid(newPassword);
            if (!result.Result)
            {
                throw new ValidException(result.Error);
            }

            UserInforModule module = BizModule.CreateModule<UserInforModule>();
            // RetrievePassword looks up the reset request for guID. Exactly one row must come
            // back, so no match or several matches return false.
            DataTable retrieveTable = module.RetrievePassword(guID, 7);

            if (retrieveTable.Rows.Count != 1)
                return false;


            MembershipUser user = Membership.GetUser(retrieveTable.Rows[0]["UserName"].ToString());
            if (user == null)
            {
                return false;
            }
            else
            {
                // A locked-out account is unlocked first so the password change below can succeed.
                if (user.IsLockedOut)
                    user.UnlockUser();

                // The reset record is updated before the password changes, and a false result
                // stops here with the password unchanged.
                if (!module.UpdateRetrievePassword(guID, (int)retrieveTable.Rows[0]["UserID"]))
                {
                    return false;
                }
                else
                {
                    // ResetPassword issues a generated password that serves as the old password
                    // for ChangePassword, so the member's current password is never needed. This
                    // requires a provider that allows reset without a password answer.
                    if (user.ChangePassword(user.ResetPassword(), newPassword))
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
        }
    }
}
