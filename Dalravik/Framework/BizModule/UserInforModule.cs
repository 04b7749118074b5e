using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class UserInforModule : BizModule
    {
        public UserInfor GetUserInfo(int userID)
        {
            throw new NotImplementedException();
        }

        public DataRow GetUserInfo(int userID, string userName)
        {
            throw new NotImplementedException();
        }

        public string GetUserName(int userID)
        {
            throw new NotImplementedException();
        }

        public void AddUserInfo(string userName, string email, int userType)
        {
            throw new NotImplementedException();
        }

        public int PerfectUserInfo(string userName, byte sex, DateTime? birthday, string recommendUser, int userType, string realName, int areaID, string address, string telephone, string cellPhone, string zipCode, bool? isDefault)
        {
            throw new NotImplementedException();
        }

        public bool CheckLogin(string userName)
        {
            throw new NotImplementedException();
        }

        public bool ActivationUser(int userID, string code)
        {
            throw new NotImplementedException();
        }

        public DataTable RetrievePassword(string retrieveGuid, int validDays)
        {
            throw new NotImplementedException();
        }

        public DataTable RetrievePassword(string nameOrEmail, string retrieveGuid)
        {
            throw new NotImplementedException();
        }

        public bool UpdateRetrievePassword(string retrieveGuid, int userID)
        {
            throw new NotImplementedException();
        }

        public IList<UserScoreRecord> GetScoreRecord(int userID)
        {
            throw new NotImplementedException();
        }

        public void AddUserScoreRecord(int userID, int score, int recordType, string flag)
        {
            throw new NotImplementedException();
        }

        public IList<UserBalanceRecord> InsertBalanceRecord(string userName, string cardID, int type)
        {
            throw new NotImplementedException();
        }

        public string GetCPSPromotionCode(PromotionCode model)
        {
            throw new NotImplementedException();
        }

        public void InsertCPSUser(CPSUserInfo info)
        {
            throw new NotImplementedException();
        }

        public bool CheckJointUser(string customer, int userID)
        {
            throw new NotImplementedException();
        }

        public bool ExistsJointUser(string customer, string jointUserID)
        {
            throw new NotImplementedException();
        }

        public void InsertJointUser(string customer, string jointUserID, string email, string realName, string gender, string tel, string mobile)
        {
            throw new NotImplementedException();
        }
    }
}
