using System;

namespace Dalravik.DB.Service
{
    public class MailService
    {
        public static void AddMailToSend(string mailGroupID, string toEmail, string ccEmail, string keyData, DateTime sendTime)
        {
            throw new NotImplementedException();
        }
    }
}
