using System;
using System.Data;

namespace Dalravik.Framework.BizModule
{
    public class VirtualOrderModule : BizModule
    {
        public DataTable SearchVirtualOrderList(int rechargeStatus, string startTime, string endTime)
        {
            throw new NotImplementedException();
        }

        public void InsertVirtualWaveInfo(int waveType, int waveStatus, string creator, string modifier, int rechargeType, int rechargeStatus, string[] orderIDs, int orderStatus)
        {
            throw new NotImplementedException();
        }
    }
}
