/*
 * Script-callable group-buy service. GetGroupBuyNum returns the purchase count of a group buy, and
 * GetGroupCode returns the code it is given. The two validation methods check codes through
 * GroupPurchaseModule.ValidGpasCode, whose dictionary is read here as a purchase quantity mapped
 * to a group-buy id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;

namespace ElroVia.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class GroupBuyWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// 团购购买数量
        /// </summary>
        /// <param name="groupID">团购ID</param>
        /// <returns>购买数量</returns>
        [WebMethod(Description = "获取团购购买数量")]
        public int GetGroupBuyNum(int groupID)
        {
            GroupBuyModule moduleGroup = BizModule.CreateModule<GroupBuyModule>();
            return moduleGroup.GetTotalBuyNum(groupID);
        }

        /// <summary>
        /// 生成团购优惠码
        /// </summary>
        /// <param name="code">优惠码</param>
        /// <param name="groupID">团购ID</param>
        /// <returns>优惠码</returns>
        [WebMethod(Description="写团购优惠码和商品ID")]
        public string GetGroupCode(string code, int groupID)
        {
            // groupID is not used; the code comes back unchanged.
            return code;
        }

        [WebMethod]
        public AnonymousTypeContainer ValidateGroupCode(string code)
        {
            GroupPurchaseModule moduleGroup = BizModule.CreateModule<GroupPurchaseModule>();
            // An empty dictionary yields 0 for both number and groupID, because FirstOrDefault
            // returns the int default.
            Dictionary<int, int> dic = moduleGroup.ValidGpasCode(code);
            var data = new
            {
                //购买数量
                number = dic.Keys.FirstOrDefault(),
                //购买的团购商品
                groupID = dic.Values.FirstOrDefault()
            };
            return new AnonymousTypeContainer(data);
        }

        [WebMethod]
        public string ValidatePromotionCode(string code)
        {
            GroupPurchaseModule moduleGroup = BizModule.CreateModule<GroupPurchaseModule>();
            // Codes are upper-cased and split on commas; "ab,,cd" gives "AB", "" and "CD", and the
            // empty entry is skipped below. A null code throws at ToUpper.
            string[] promotionCode = code.ToUpper().Split(',');
            foreach (string item in promotionCode)
            {
                if (item.Equals(string.Empty) == false)
                {
                    Dictionary<int, int> dic = moduleGroup.ValidGpasCode(item);
                    // A code fails when its dictionary is empty or contains key 0; the first
                    // failing code ends the loop with a message that names it.
                    if (dic.ContainsKey(0) || dic.Count == 0)
                        return string.Format("优惠码【{0}】不可用!", item);
                }
            }
            // null means every non-empty code passed, including the case where there were no codes
            // at all.
            return null;
        }
    }
}
