/*
 * Script-callable web service for virtual orders. One method looks up orders by recharge status
 * and date range and returns each row as an object with id, recharge number, product spec and
 * order time. The other records wave information for a comma-separated list of order ids.
 * AnonymousTypeContainer exists because a web method cannot declare an anonymous type as its
 * return type.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using Dalravik.Framework.BizModule;

namespace ElroVia.WebService
{
    /// <summary>
    ///VirtualOrderWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class VirtualOrderWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// 查找虚拟订单列表
        /// </summary>
        /// <param name="RechargeStatus">充值状态</param>
        /// <param name="StartDay">开始时间</param>
        /// <param name="EndDay">结束时间</param>
        [WebMethod]
        public AnonymousTypeContainer SearchVitualOrderList(int RechargeStatus, string StartDay, string EndDay)
        {
            VirtualOrderModule virtualOrderModule = BizModule.CreateModule<VirtualOrderModule>();
             // Each data row is projected to an anonymous object holding four columns; the
             // projection is lazy and runs when the result is serialized.
             var virtualOrderList = virtualOrderModule.SearchVirtualOrderList(RechargeStatus, StartDay, EndDay).AsEnumerable().Select(od => new
                {
                    OrderID = od["OrderID"],
                    RechargeNumber = od["RechargeNumber"],
                    ProductSpec = od["ProductSpec"],
                    OrderTime = od["OrderTime"]
                });
             // Wrapping in an object-typed container gives the method a nameable return type for
             // the anonymous sequence.
             return  new AnonymousTypeContainer(virtualOrderList);
        }

        /// <summary>
        /// 指定订单波次信息
        /// </summary>
        [WebMethod]
        public virtual void InsertVirtualWaveInfo(string OrderID)
        {
            VirtualOrderModule virtualOrderModule = BizModule.CreateModule<VirtualOrderModule>();
            // OrderID is split on commas into the id array, e.g. "1001,1002" becomes
            // ["1001","1002"]; every other argument is a fixed literal.
            virtualOrderModule.InsertVirtualWaveInfo(1, 1, "evtevan", "evtevan", 1, 1, OrderID.Split(','), 1);
        }
    }

    /// <summary>
    /// Holds any value as object so a web method can return data whose type has no name.
    /// </summary>
    public class AnonymousTypeContainer{
        private object _val;
        // The service description's serializer needs a constructor without parameters.
        public AnonymousTypeContainer()
        {
        }

        /// <summary>
        /// Stores the given value in Val.
        /// </summary>
        public AnonymousTypeContainer(object o)
        {
            this.Val = o;
        }

        public object Val {
            get { return _val; }
            set { _val = value; }
        }
    }
}
