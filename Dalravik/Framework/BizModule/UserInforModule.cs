/*
 * Handles member accounts in UserInfo and the tables tied to them: registration, profile
 * completion, login lookup, activation, score and balance records, prepaid card top-ups, CPS
 * coupons and visits, and partner joint users. Completing a profile with isDefault true also
 * writes the member's default delivery address through UserAddressModule. Password reset is a
 * three-step flow. RetrievePassword(nameOrEmail, guid) stores a code. RetrievePassword(guid, days)
 * finds it while it is unused and recent. UpdateRetrievePassword marks it used, so it works only
 * once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class UserInforModule : BizModule
    {
        public UserInfor GetUserInfo(int userID)
        {
            // Only Balance and IsActivation are selected, so the entity's other properties keep
            // their defaults.
            return DbHelper.First<UserInfor>("SELECT Balance, IsActivation FROM UserInfo WHERE UserID = @p0", userID);
        }

        /// <summary>
        /// With userID 5 the name is ignored. With userID 0 and name "tom", the row is matched by
        /// name. UserAddressID comes back as DBNull when the member has no default address, which
        /// PerfectUserInfo relies on.
        /// </summary>
        public DataRow GetUserInfo(int userID, string userName)
        {
            // By the id when one is given, else by the name; with the member's default address.
            return DbHelper.GetRow("SELECT u.UserID, u.UserEmail, u.UserName, u.Sex, DATE_FORMAT(u.Birthday, '%Y-%m-%d') AS Birthday, u.RecommendUser, u.Balance, u.CurrSocer, u.UserType, "
                + "a.UserAddressID, u.RealName, u.AreaID, u.Address, u.Telephone, u.Cellphone, u.ZipCode, a.IsDefault "
                + "FROM UserInfo u LEFT JOIN UserAddress a ON a.UserID = u.UserID AND a.IsDefault = 1 "
                + "WHERE (@p0 <> 0 AND u.UserID = @p0) OR (@p0 = 0 AND u.UserName = @p1) LIMIT 1", userID, userName);
        }

        public string GetUserName(int userID)
        {
            return (string)DbHelper.Scalar("SELECT UserName FROM UserInfo WHERE UserID = @p0", userID);
        }

        public void AddUserInfo(string userName, string email, int userType)
        {
            // Only name, e-mail, type and registration time are set; every other column takes the
            // table's default.
            DbHelper.Execute("INSERT INTO UserInfo (UserName, UserEmail, UserType, RegisterDate) VALUES (@p0, @p1, @p2, NOW())", userName, email, userType);
        }

        /// <summary>
        /// Returns the number of UserInfo rows updated by name. The address step runs only when
        /// exactly one row changed and isDefault is true; null counts as false.
        /// </summary>
        public int PerfectUserInfo(string userName, byte sex, DateTime? birthday, string recommendUser, int userType, string realName, int areaID, string address, string telephone, string cellPhone, string zipCode, bool? isDefault)
        {
            int result = DbHelper.Execute("UPDATE UserInfo SET Sex = @p1, Birthday = @p2, RecommendUser = @p3, UserType = @p4, RealName = @p5, AreaID = @p6, Address = @p7, "
                + "Telephone = @p8, Cellphone = @p9, ZipCode = @p10 WHERE UserName = @p0",
                userName, sex, birthday, recommendUser, userType, realName, areaID, address, telephone, cellPhone, zipCode);
            if (result == 1 && isDefault == true)
            {
                // The personal address becomes (or updates) the member's default delivery address.
                DataRow user = GetUserInfo(0, userName);
                UserAddress userAddress = new UserAddress
                {
                    UserID = (int)user["UserID"], AddressTitle = realName, RealName = realName, AreaID = areaID, Address = address, ZipCode = zipCode,
                    Telephone = telephone, Cellphone = cellPhone, Email = user["UserEmail"].ToString(), IsDefault = true
                };
                UserAddressModule addressModule = CreateModule<UserAddressModule>();
                // No default address yet (DBNull from the LEFT JOIN) means a new default is
                // inserted. Otherwise that row is overwritten with the personal fields, using the
                // real name as its title.
                if (user["UserAddressID"] == DBNull.Value)
                {
                    addressModule.AddUserAddress(userAddress);
                }
                else
                {
                    userAddress.UserAddressID = (int)user["UserAddressID"];
                    addressModule.EditUserAddress(userAddress);
                }
            }
            return result;
        }

        public bool CheckLogin(string userName)
        {
            // userName is a member's name or e-mail.
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM UserInfo WHERE UserName = @p0 OR UserEmail = @p0", userName)) > 0;
        }

        public bool ActivationUser(int userID, string code)
        {
            // code is the e-mail address the activation mail was sent to.
            return DbHelper.Execute("UPDATE UserInfo SET IsActivation = 1 WHERE UserID = @p0 AND UserEmail = @p1", userID, code) == 1;
        }

        public DataTable RetrievePassword(string retrieveGuid, int validDays)
        {
            // With validDays 3, a code qualifies only if it is unused and was created less than
            // three days ago. Otherwise the table is empty.
            return DbHelper.GetTable("SELECT r.GUID, u.UserID, u.UserName FROM RetrievePassword r JOIN UserInfo u ON u.UserID = r.UserID "
                + "WHERE r.GUID = @p0 AND r.IsUsed = 0 AND r.CreateDate > NOW() - INTERVAL @p1 DAY", retrieveGuid, validDays);
        }

        public DataTable RetrievePassword(string nameOrEmail, string retrieveGuid)
        {
            // The member of this name or e-mail; when there is exactly one, retrieveGuid becomes his password reset code.
            DataTable user = DbHelper.GetTable("SELECT UserID, UserName, UserEmail FROM UserInfo WHERE UserName = @p0 OR UserEmail = @p0", nameOrEmail);
            // When the value matches one member's name and another's e-mail, two rows come back
            // and no code is stored; the caller sees this in Rows.Count.
            if (user.Rows.Count == 1)
            {
                DbHelper.Execute("INSERT INTO RetrievePassword (GUID, UserID, CreateDate) VALUES (@p0, @p1, NOW())", retrieveGuid, user.Rows[0]["UserID"]);
            }
            return user;
        }

        public bool UpdateRetrievePassword(string retrieveGuid, int userID)
        {
            // The IsUsed = 0 condition makes a code single-use: a second call updates no row and
            // returns false.
            return DbHelper.Execute("UPDATE RetrievePassword SET IsUsed = 1 WHERE GUID = @p0 AND UserID = @p1 AND IsUsed = 0", retrieveGuid, userID) == 1;
        }

        public IList<UserScoreRecord> GetScoreRecord(int userID)
        {
            return DbHelper.List<UserScoreRecord>("SELECT Score, RecordType, RecordTime FROM UserScoreRecord WHERE UserID = @p0 ORDER BY RecordTime DESC", userID);
        }

        public void AddUserScoreRecord(int userID, int score, int recordType, string flag)
        {
            // The record is written first, then CurrSocer is raised by the same score, keeping the
            // running total in step with the records.
            DbHelper.Execute("INSERT INTO UserScoreRecord (UserID, Score, RecordType, Flag, RecordTime) VALUES (@p0, @p1, @p2, @p3, NOW())", userID, score, recordType, flag);
            DbHelper.Execute("UPDATE UserInfo SET CurrSocer = CurrSocer + @p1 WHERE UserID = @p0", userID, score);
        }

        /// <summary>
        /// Convert.ToInt32 of a null scalar gives 0, so an unknown user name ends up as userID 0.
        /// </summary>
        public IList<UserBalanceRecord> InsertBalanceRecord(string userName, string cardID, int type)
        {
            // Tops the member's balance up with the amount of an unused prepaid card; the member's balance records, latest first.
            int userID = Convert.ToInt32(DbHelper.Scalar("SELECT UserID FROM UserInfo WHERE UserName = @p0", userName));
            object amount = DbHelper.Scalar("SELECT Amount FROM PrepaidCard WHERE CardID = @p0 AND IsUsed = 0", cardID);
            // The conditional UPDATE claims the card only while IsUsed = 0, so if two requests use
            // one card, only one sees 1 row. Because of short-circuiting, the card is left
            // untouched when the user or amount is missing.
            if (userID == 0 || amount == null
                || DbHelper.Execute("UPDATE PrepaidCard SET IsUsed = 1, UsedUserID = @p1, UsedTime = NOW() WHERE CardID = @p0 AND IsUsed = 0", cardID, userID) != 1)
            {
                throw new BeanException("充值卡号无效或已被使用！");
            }
            DbHelper.Execute("UPDATE UserInfo SET Balance = Balance + @p1 WHERE UserID = @p0", userID, amount);
            // AfterAmount is read from UserInfo after the increment: with a balance of 50 and a
            // card of 100, the record holds UseAmount 100 and AfterAmount 150.
            DbHelper.Execute("INSERT INTO UserBalanceRecord (UserID, CardID, RecordType, UseAmount, AfterAmount, RecordTime) "
                + "SELECT UserID, @p1, @p2, @p3, Balance, NOW() FROM UserInfo WHERE UserID = @p0", userID, cardID, type, amount);
            return DbHelper.List<UserBalanceRecord>("SELECT UseAmount, AfterAmount FROM UserBalanceRecord WHERE UserID = @p0 ORDER BY RecordID DESC", userID);
        }

        public string GetCPSPromotionCode(PromotionCode model)
        {
            // A new coupon of the model's terms under a code of its own.
            string code = "CPS" + Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper();
            DbHelper.Execute("INSERT INTO PromotionCode (CodeValue, PromotionTitle, StartTime, EndTime, UsedLimit, PromotionCodeStatus, PromotionAmount, OrderAmount, "
                + "AllowReUsed, PromotionCodeGroup, PromotionType) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", code, model.PromotionTitle,
                model.StartTime, model.EndTime, model.UsedLimit, model.PromotionCodeStatus, model.PromotionAmount, model.OrderAmount, model.AllowReUsed,
                model.PromotionCodeGroup, model.PromotionType);
            return code;
        }

        public void InsertCPSUser(CPSUserInfo info)
        {
            // SourceUserID and SourceURL come URL-encoded from the CPSinfo cookie (CPSPartnerModule.WriteCPSCookie).
            DbHelper.Execute("INSERT INTO CPSUser (UserID, IntroducerID, SourceUserID, SourceIP, SourceURL, Type, VisitDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                info.UserID, info.IntroducerID, HttpUtility.UrlDecode(info.SourceUserID ?? string.Empty), info.SourceIP, HttpUtility.UrlDecode(info.SourceURL), info.Type, info.VisitDate);
        }

        public bool CheckJointUser(string customer, int userID)
        {
            // Looks up by the member's own id, whereas ExistsJointUser below looks up by the
            // partner's user id.
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM JointUser WHERE Customer = @p0 AND UserID = @p1", customer, userID)) > 0;
        }

        public bool ExistsJointUser(string customer, string jointUserID)
        {
            return Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM JointUser WHERE Customer = @p0 AND JointUserID = @p1", customer, jointUserID)) > 0;
        }

        public void InsertJointUser(string customer, string jointUserID, string email, string realName, string gender, string tel, string mobile)
        {
            // The partner's user becomes a joint user of the member registered with that e-mail.
            DbHelper.Execute("INSERT INTO JointUser (Customer, JointUserID, UserID, Email, RealName, Gender, Telephone, Mobile) "
                + "SELECT @p0, @p1, UserID, @p2, @p3, @p4, @p5, @p6 FROM UserInfo WHERE UserEmail = @p2",
                customer, jointUserID, email, realName ?? string.Empty, gender ?? string.Empty, tel ?? string.Empty, mobile ?? string.Empty);
        }
    }
}
