using System;

namespace Dalravik.Framework.Web
{
    public static class AdvertService
    {
        /// <summary>
        /// Records a visit that came through an advert (issue 10).
        /// </summary>
        public static void RecordAdvert(string to, string from, string ip)
        {
            throw new NotImplementedException();
        }
    }
}
