/*
 * Reads brands from the Brand table for the brand pages. Each query selects the same five columns
 * into Brand entities through DbHelper.List, so callers always get a list, which is empty when no
 * row matches.
 */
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
            // Only brands flagged IsIndex are returned, in OrderID order, with BrandID breaking
            // ties.
            return DbHelper.List<Brand>(
                "SELECT BrandID, BrandName, Letter, BrandLogo, OrderID FROM Brand WHERE IsIndex = 1 ORDER BY OrderID, BrandID");
        }

        /// <summary>
        /// 所有品牌
        /// </summary>
        public IList<Brand> GetBrandList()
        {
            // Sorting by Letter first lets the caller group the list alphabetically, then by
            // OrderID and BrandID within a letter.
            return DbHelper.List<Brand>("SELECT BrandID, BrandName, Letter, BrandLogo, OrderID FROM Brand ORDER BY Letter, OrderID, BrandID");
        }

        /// <summary>
        /// 该品牌 (不存在时为空)
        /// </summary>
        public IList<Brand> GetBrandInfo(int brandID)
        {
            return DbHelper.List<Brand>("SELECT BrandID, BrandName, Letter, BrandLogo, OrderID FROM Brand WHERE BrandID = @p0", brandID);
        }
    }
}
