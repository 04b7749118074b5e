using System;
using System.Collections.Generic;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 品牌
    /// </summary>
    public class BrandModule : BizModule
    {
        /// <summary>
        /// 首页品牌专卖的品牌
        /// </summary>
        public IList<Brand> GetIndexBrandList()
        {
            return DbHelper.List<Brand>(
                "SELECT BrandID, BrandName, Letter, BrandLogo, OrderID FROM Brand WHERE IsIndex = 1 ORDER BY OrderID, BrandID");
        }

        public IList<Brand> GetBrandList()
        {
            throw new NotImplementedException();
        }

        public IList<Brand> GetBrandInfo(int brandID)
        {
            throw new NotImplementedException();
        }
    }
}
