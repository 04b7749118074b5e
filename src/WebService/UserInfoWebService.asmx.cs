/*
 * Script-callable web methods for the signed-in member: profile completion, reading account data,
 * saving and deleting delivery addresses, balance records, password-reset mail, activation mail
 * and the activation check. Three public CPSScoreCode overloads sit alongside them but are not web
 * methods. Most calls identify the member through MemberTicket.Current and hand the storage work
 * to the shared UserInforModule. Mail leaves in two ways: UserRetrievePassword and the int
 * overload of CPSScoreCode send it directly through SmtpClient, while the other mail methods only
 * queue a message through MailService.AddMailToSend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalravik.DB.Entity;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using System.Data;

namespace ElroVia.WebService
{
    /// <summary>
    /// UserInfoWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
     [System.Web.Script.Services.ScriptService]
    public class UserInfoWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// Created together with the service instance, so all methods on one instance share this
        /// module; the address methods create their own UserAddressModule on each call.
        /// </summary>
        UserInforModule uiModule = BizModule.CreateModule<UserInforModule>();
        /// <summary>
        /// 完善会员详细资料
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sex"></param>        
        /// <param name="birthday"></param>
        /// <param name="recommendUser"></param>
        /// <param name="userType"></param>
        /// <param name="realName"></param>
        /// <param name="areaID"></param>
        /// <param name="address"></param>
        /// <param name="telephone"></param>
        /// <param name="cellPhone"></param>
        /// <param name="zipCode"></param>
        /// <param name="isDefault"></param>
        /// <returns></returns>
        [WebMethod]
        public int PerfectUserInfo(string userName, byte sex, DateTime? birthday, string recommendUser, int userType, string realName, int areaID, string address, string telephone, string cellPhone, string zipCode, bool? isDefault)
        {
            // The profile is saved under the ticket's UserName, and the int result is whatever the
            // module returns.
            return uiModule.PerfectUserInfo(MemberTicket.Current.UserName, sex, birthday, recommendUser, userType, realName, areaID, address, telephone, cellPhone, zipCode, isDefault);
        }
        /// <summary>
        /// 授权登录获取用户信息
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
         [WebMethod]
        public Object GetOneUserInfo(int userID, string userName)
        {
            // The row is looked up by the ticket's UserID and the URL-decoded userName.
            DataRow dr = uiModule.GetUserInfo(MemberTicket.Current.UserID, Server.UrlDecode(userName));
            // The query yields one element per row of dr's table, but every element is built from
            // dr itself, so a one-row table gives a single entry; each field is turned into a
            // string, and DBNull becomes an empty string.
            var result = from column in dr.Table.AsEnumerable() select new{UserID = dr["UserID"].ToString(),UserEmail = dr["UserEmail"].ToString(),UserName=dr["UserName"].ToString(),Sex=dr["Sex"].ToString(),Birthday = dr["Birthday"].ToString(),RecommendUser=dr["RecommendUser"].ToString(),Balance=dr["Balance"].ToString(),CurrSocer=dr["CurrSocer"].ToString(),UserType=dr["UserType"].ToString(),UserAddressID=dr["UserAddressID"].ToString(),RealName=dr["RealName"].ToString(),AreaID=dr["AreaID"].ToString(),Address=dr["Address"].ToString(),Telephone=dr["Telephone"].ToString(),Cellphone=dr["Cellphone"].ToString(),ZipCode=dr["ZipCode"].ToString(),IsDefault=dr["IsDefault"].ToString()};
            // The query is not run here; it is enumerated when the result is serialized, and the
            // caller receives an object with one member named result that holds the sequence.
            return new { result };
        }
         /// <summary>
         /// 增加或修改收获地址
         /// </summary>
         /// <param name="userID"></param>
         /// <param name="zipCode"></param>
         /// <param name="address"></param>
         /// <param name="AddressTitle"></param>
         /// <param name="AreaID"></param>
         /// <param name="cellPhone"></param>
         /// <param name="isDefault"></param>
         /// <param name="realName"></param>
         /// <param name="telePhone"></param>
         /// <param name="userAddressID"></param>
         /// <param name="email"></param>
         /// <returns></returns>
        [WebMethod]
        public int ADDUserAddress(int userID, string zipCode, string address, string AddressTitle, int AreaID, string cellPhone, bool isDefault, string realName, string telePhone, int userAddressID, string email)
        {
            // Anonymous callers get 0 and nothing is stored; the saved address always belongs to
            // the ticket's UserID.
            if (MemberTicket.Current.UserID == MemberTicket.AnonymousUser.UserID)
                return 0;
            UserAddressModule module = BizModule.CreateModule<UserAddressModule>();
            UserAddress userAddress = new UserAddress();
            userAddress.UserID = MemberTicket.Current.UserID;
            userAddress.ZipCode = zipCode;
            userAddress.Address = address;
            userAddress.AddressTitle = AddressTitle;
            userAddress.AreaID = AreaID;
            userAddress.Cellphone = cellPhone;
            userAddress.IsDefault = isDefault;
            userAddress.RealName = realName;
            userAddress.Telephone = telePhone;
            userAddress.UserAddressID = userAddressID;
            userAddress.Email = email;
            int returnvalue = 0;
            
           // An ID of 0 means a new address and returns the module's result for the insert; any
           // other ID edits that address and returns the UserAddressID of the entity the edit
           // hands back.
           if(userAddress.UserAddressID == 0)
                returnvalue = module.AddUserAddress(userAddress);
            else
                returnvalue = module.EditUserAddress(userAddress).UserAddressID;
            return returnvalue;
        }
        /// <summary>
        /// 删除收获地址
        /// </summary>
        /// <param name="userAddressID"></param>
        /// <returns></returns>
        [WebMethod]
        public int DeleteUserAddress(int userAddressID)
        {
            UserAddressModule module = BizModule.CreateModule<UserAddressModule>();
            return module.DeleteUserAddress(userAddressID);
        }
        /// <summary>
        /// 更新用户余额
        /// </summary>
        /// <param name="type"></param>
        /// <param name="cardID"></param>
        /// <returns></returns>
        [WebMethod]
        public Object InsertBalanceRecord(int type, string cardID)
        {            
            // Here the member is identified by HttpContext's user identity rather than by
            // MemberTicket; the card ID and the type go to the module unchanged.
            IList<UserBalanceRecord> records = uiModule.InsertBalanceRecord(HttpContext.Current.User.Identity.Name, cardID, type);
            // ToList runs the projection immediately, so only AfterAmount and UseAmount of each
            // record reach the caller, wrapped as modelResult.
            var modelResult = (from u in records select new { AfterAmount = u.AfterAmount, UseAmount = u.UseAmount }).ToList();
           
            return new { modelResult };
        }
        /// <summary>
        /// 会员找回密码
        /// </summary>
        /// <param name="nameORmail"></param>
        /// <returns></returns>
        [WebMethod]
        public string UserRetrievePassword(string nameORmail)
        {
            // A fresh GUID token is made for each request and passed to RetrievePassword together
            // with the name or mail; the same token goes into the reset link below.
            string Retrieve = Guid.NewGuid().ToString();
            DataTable userInfo = uiModule.RetrievePassword(nameORmail, Retrieve);
            // Mail is sent only when exactly one user row comes back; no rows or several rows fall
            // through to the null at the end.
            if (userInfo.Rows.Count == 1)
            {
                try
                {
                    StringBuilder templateContent = new StringBuilder();
                    templateContent.Append("<table width=\"600\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\" style=\"background: #fff; text-align: left; padding: 0; margin: 0; border: 0; font-family: Tahoma, Arial, Verdana,  Helvetica, sans-serif; font-size: 12px;color: #413f40\">");
                    templateContent.Append("<TR><TD style=\"TEXT-ALIGN: center; PADDING-BOTTOM: 16px; PADDING-LEFT: 0px; PADDING-RIGHT: 0px; FONT-FAMILY: 微软雅黑, 黑体; COLOR: #ff7200; FONT-SIZE: 20px; PADDING-TOP: 6px\" colSpan=2><STRONG>会员密码重置申请</STRONG></TD></TR>");
                    templateContent.Append("<tr>\t<td colspan=\"2\" style=\"padding: 0 30px 15px 30px;font-size: 14px;\">");
                    templateContent.AppendFormat("尊敬的佳品汇会员{0}:", userInfo.Rows[0]["UserName"]);
                    templateContent.Append("</td>");
                    templateContent.Append("</tr>");
                    templateContent.Append("<tr><td colspan=\"2\" style=\"padding: 6px 30px 10px 30px;font-size:14px;line-height: 24px;\"><p style=\"text-indent: 2em;padding:0;margin:0;\">您好！佳品汇网上超市已经收到您的密码重置请求，请您点击此链接设置您的密码(本链接将在7天后失效）：");
                    templateContent.AppendFormat(@"<a target=""_blank"" href=""{0}"" style=""color: #1e4c9a; text-decoration: underline"">{1}</a>", "http://www.shop.example/Users/SetNewPassword.aspx?Retrieve=" + Retrieve, "http://www.shop.example/Users/SetNewPassword.aspx?Retrieve=" + Retrieve);
                    templateContent.Append("</p></td></tr>");
                    templateContent.Append("<tr><td colspan=\"2\" style=\"padding: 15px 30px 15px 30px; font-size:14px;line-height: 20px;border-top:1px dashed #CCC\"><p style=\"text-indent: 2em;padding:0;margin:0;\">如果您放弃重置密码，或您未曾申请重置密码，请忽略或删除本邮件。请放心，您的个人账户信息是安全的。</p></td></tr>");
                    templateContent.Append("<tr><td colspan=\"2\" style=\"padding: 10px 30px 10px 30px; font-size: 14px;\"><p style=\"text-indent: 2em;padding:0;margin:0;\">祝您购物愉快!</p></td></tr>");
                    // The date uses the short date pattern "d" of the current culture.
                    templateContent.AppendFormat("<tr><p></p><td colspan=\"2\" align=\"right\" style=\"padding: 0 30px 20px 30px; font-size: 14px;line-height: 24px\"><br>佳品汇网上超市<br>{0}</td></tr>", DateTime.Today.ToString("d"));


                    System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();

                    msg.Subject = "佳品汇网上超市:设置新密码";
                    msg.From = new System.Net.Mail.MailAddress("cs@shop.example", "佳品汇网上超市", System.Text.Encoding.UTF8);
                    msg.BodyEncoding = System.Text.Encoding.UTF8;

                    msg.To.Add(userInfo.Rows[0]["UserEmail"].ToString());
                    msg.Body = templateContent.ToString();
                    msg.IsBodyHtml = true;

                    // The parameterless SmtpClient takes its host and port from the application's
                    // mail settings configuration.
                    System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();
                    client.Send(msg);
                    // The address itself is not told: only the name or mail the caller gave.
                    return nameORmail;
                }
                catch (Exception)
                {

                }

            }
            // Reached when the row count is not one, and also when building or sending the mail
            // threw, because the catch discards the exception; both cases give null.
            return null;
        }
        /// <summary>
        /// 获得CPS促销代码
        /// </summary>
        public void CPSScoreCode(int introUserID)
        {
            //记录积分
            int score = int.Parse(ConfigurationManager.AppSettings["CPSAddScore"]);
            // int.Parse on CPSAddScore runs outside any try, so a missing or non-numeric setting
            // throws to the caller before anything else happens. A score of 0 records nothing. The
            // score goes to introUserID, while the mail below goes to the current ticket's member.
            if (score != 0)
                uiModule.AddUserScoreRecord(introUserID, score, 3, "N");

            string promotionCode = ConfigurationManager.AppSettings["CPSPromotion"];
            //设置促销
            if(!string.IsNullOrEmpty(promotionCode))
            {
                // Fewer than nine fields, a parse failure or a mail error all end in the empty
                // catch, so no mail is sent and no error reaches the caller.
                try
                {
                    PromotionCode model = new PromotionCode();
                    // The setting is split on commas and read by position into PromotionTitle,
                    // days valid, UsedLimit, PromotionCodeStatus, PromotionAmount, OrderAmount, a
                    // reuse flag, PromotionCodeGroup and PromotionType. Example:
                    // "T,7,1,0,10,100,0,1,2" gives an end time seven days from now, an amount of
                    // 10, an order amount of 100 and AllowReUsed false, since only a nonzero flag
                    // means true.
                    string[] arrPromotionCode = promotionCode.Split(',');
                    model.PromotionTitle = arrPromotionCode[0];
                    model.StartTime = DateTime.Now;
                    model.EndTime = DateTime.Now.AddDays(int.Parse(arrPromotionCode[1]));
                    model.UsedLimit = int.Parse(arrPromotionCode[2]);
                    model.PromotionCodeStatus = byte.Parse(arrPromotionCode[3]);
                    model.PromotionAmount = decimal.Parse(arrPromotionCode[4]);
                    model.OrderAmount = decimal.Parse(arrPromotionCode[5]);
                    model.AllowReUsed = Convert.ToBoolean(int.Parse(arrPromotionCode[6]));
                    model.PromotionCodeGroup = byte.Parse(arrPromotionCode[7]);
                    model.PromotionType = byte.Parse(arrPromotionCode[8]);
                    string resultCode = uiModule.GetCPSPromotionCode(model);

                    // An empty code from the module means no mail. Otherwise the template control
                    // is filled with the member name, the amount, the code and the days value,
                    // rendered to HTML and sent at once to the ticket's email.
                    if (!string.IsNullOrEmpty(resultCode))
                    {
                        //发邮件
                        Dalravik.WebUI.TemplateAscx tac = Dalravik.WebUI.TemplateBuilder.LoadControl<Dalravik.WebUI.TemplateAscx>("~/ControlTemplate/Users/CPSRegisterEmail.ascx");
                        tac.ControlParamter.Add("UserName", MemberTicket.Current.UserName);
                        tac.ControlParamter.Add("Amount", model.PromotionAmount);
                        tac.ControlParamter.Add("Code", resultCode);
                        tac.ControlParamter.Add("Date", int.Parse(arrPromotionCode[1]));

                        System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();

                        msg.Subject = "感谢您注册佳品汇网上超市！";
                        msg.From = new System.Net.Mail.MailAddress("cs@shop.example", "佳品汇网上超市", System.Text.Encoding.UTF8);
                        msg.BodyEncoding = System.Text.Encoding.UTF8;

                        msg.To.Add(MemberTicket.Current.Email);

                        msg.Body = tac.RenderToHtml();
                        msg.IsBodyHtml = true;
                        System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();
                        client.Send(msg);
                    }
                }
                catch(Exception) { }
            }
        }

        /// <summary>
        /// 获得CPS促销代码
        /// </summary>
        public void CPSScoreCode(string configValue)
        {
            // Runs only for a signed-in member with a mail address: the ticket email must be
            // non-empty and the UserID must be neither 0 nor the anonymous user's ID.
            if (!string.IsNullOrEmpty(MemberTicket.Current.Email) && MemberTicket.Current.UserID != 0 && MemberTicket.Current.UserID != MemberTicket.AnonymousUser.UserID)
            {
                string orderMessageType = "1000";
                string ToEmail = MemberTicket.Current.Email;
                string cCEmail = "";

                string mailParameter = "UserID=" + MemberTicket.Current.UserID + "&Email=" + MemberTicket.Current.Email;

                DateTime SendMailDateTime = DateTime.Now.ToLocalTime();

                string promotionCode = null;
                //设置促销
                if (!string.IsNullOrEmpty(configValue))
                {
                    // Uses the same nine-field format as the int overload, but with no try here,
                    // so a short or malformed configValue throws to the caller and nothing is
                    // queued.
                    PromotionCode model = new PromotionCode();
                    string[] arrPromotionCode = configValue.Split(',');
                    model.PromotionTitle = arrPromotionCode[0];
                    model.StartTime = DateTime.Now;
                    model.EndTime = DateTime.Now.AddDays(int.Parse(arrPromotionCode[1]));
                    model.UsedLimit = int.Parse(arrPromotionCode[2]);
                    model.PromotionCodeStatus = byte.Parse(arrPromotionCode[3]);
                    model.PromotionAmount = decimal.Parse(arrPromotionCode[4]);
                    model.OrderAmount = decimal.Parse(arrPromotionCode[5]);
                    model.AllowReUsed = Convert.ToBoolean(int.Parse(arrPromotionCode[6]));
                    model.PromotionCodeGroup = byte.Parse(arrPromotionCode[7]);
                    model.PromotionType = byte.Parse(arrPromotionCode[8]);
                    promotionCode = uiModule.GetCPSPromotionCode(model);

                    if (!string.IsNullOrEmpty(promotionCode))
                    {
                        // With a code, the parameter string grows from UserID=42&Email=... to
                        // UserID=42&Email=...&Amount=10&Code=ABC&Date=7.
                        mailParameter += "&Amount=" + model.PromotionAmount;
                        mailParameter += "&Code=" + promotionCode;
                        mailParameter += "&Date=" + int.Parse(arrPromotionCode[1]);
                    }
                }
                // The mail is queued for the current local time rather than sent here; when
                // configValue is empty or no code comes back, it is queued with only UserID and
                // Email.
                Dalravik.DB.Service.MailService.AddMailToSend(orderMessageType, ToEmail, cCEmail, mailParameter, SendMailDateTime);
            }
        }


        /// <summary>
        /// 获得CPS促销代码
        /// </summary>
        public void CPSScoreCode()
        {
            // Makes the same queue call as the overload above, with only UserID and Email as
            // parameters and no promotion code.
            if(!string.IsNullOrEmpty(MemberTicket.Current.Email) && MemberTicket.Current.UserID != 0 && MemberTicket.Current.UserID != MemberTicket.AnonymousUser.UserID)
            {
            string orderMessageType = "1000";
            string ToEmail = MemberTicket.Current.Email;
            string cCEmail = "";
            string mailParameter = "UserID=" + MemberTicket.Current.UserID + "&Email=" + MemberTicket.Current.Email;

            DateTime SendMailDateTime = DateTime.Now.ToLocalTime();


                Dalravik.DB.Service.MailService.AddMailToSend(orderMessageType, ToEmail, cCEmail, mailParameter, SendMailDateTime);
            }
        }

        /// <summary>
        /// 发送用户激活邮件
        /// </summary>
        /// <returns></returns>
         [WebMethod]
        public string SendUserActivationMail()
        {
            if (!string.IsNullOrEmpty(MemberTicket.Current.Email) && MemberTicket.Current.UserID != 0 && MemberTicket.Current.UserID != MemberTicket.AnonymousUser.UserID)
            {
                string orderMessageType = "1001";
                string ToEmail = MemberTicket.Current.Email;
                string cCEmail = "";
                // The keys UserID and Email match the query keys that MailUserActivation reads.
                string mailParameter = "UserID=" + MemberTicket.Current.UserID + "&Email=" + MemberTicket.Current.Email;

                DateTime SendMailDateTime = DateTime.Now.ToLocalTime();


                Dalravik.DB.Service.MailService.AddMailToSend(orderMessageType, ToEmail, cCEmail, mailParameter, SendMailDateTime);
            }
            // Null is returned whether or not a mail was queued.
            return null;            
        }

        /// <summary>
        /// 检查用户验证
        /// </summary>
        /// <returns></returns>
         [WebMethod]
        public bool CheckUserActivation()
        {
            int userID = MemberTicket.Current.UserID;
            // Anonymous callers and ID 0 are reported as activated, so this check never holds them
            // back.
            if (userID == 0 || userID == MemberTicket.AnonymousUser.UserID)
                return true;


            // For any other member, the IsActivation flag of the stored user record decides.
            return uiModule.GetUserInfo(userID).IsActivation;
        }

    }
}
