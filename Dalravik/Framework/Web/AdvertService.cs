using System;
using Dalravik.DB.Access;

namespace Dalravik.Framework.Web
{
    public static class AdvertService
    {
        /// <summary>
        /// Records a visit through an advert: the advert's code, the page the visitor came from and his address.
        /// </summary>
        public static void RecordAdvert(string to, string from, string ip)
        {
            DbHelper.Execute("INSERT INTO AdvertRecord (AdvertCode, FromUrl, VisitIP, VisitTime) VALUES (@p0, @p1, @p2, NOW())", to, from, ip);
        }
    }
}
