using System;
using Dalravik.DB.Access;

namespace Dalravik.DB.Service
{
    /// <summary>Mail to send: queued in the table MailQueue, which another program sends (the body is the Mail/Template page of the group).</summary>
    public class MailService
    {
        public static void AddMailToSend(string mailGroupID, string toEmail, string ccEmail, string keyData, DateTime sendTime)
        {
            DbHelper.Execute("INSERT INTO MailQueue (MailGroupID, ToEmail, CcEmail, KeyData, SendTime) VALUES (@p0, @p1, @p2, @p3, @p4)", mailGroupID, toEmail, ccEmail, keyData, sendTime);
        }
    }
}
