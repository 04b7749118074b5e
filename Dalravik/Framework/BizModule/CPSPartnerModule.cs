using System;

namespace Dalravik.Framework.BizModule
{
    public class CPSPartnerModule : BizModule
    {
        public void WriteCPSCookie(string partnerID, string puserID, int cookieType)
        {
            throw new NotImplementedException();
        }

        public void CPSRedirect(string url)
        {
            throw new NotImplementedException();
        }

        public void InsertCPSOrders(int orderID, string puserID)
        {
            throw new NotImplementedException();
        }
    }
}
