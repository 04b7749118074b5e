using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 商品分类、导航与分类广告
    /// </summary>
    public class CategoryModule : BizModule
    {
        /// <summary>
        /// 整个分类树
        /// </summary>
        public IList<Category> GetCategorys()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 某分类的下级分类
        /// </summary>
        public IList<Category> GetCategorys(int parentID)
        {
            return DbHelper.List<Category>(
                "SELECT CategoryID, CategoryName, ParentID, CategoryLevel, OrderID FROM Category WHERE ParentID = @p0 ORDER BY OrderID, CategoryID",
                parentID);
        }

        /// <summary>
        /// 首页导航: 分类行 (NavigType = categoryType) 与品牌行 (NavigType = brandType),
        /// 每个顶级分类按其下级分类或品牌各出一行 (ChildID, ChildName)
        /// </summary>
        public IList<CategoryNavig> GetNavigList(int categoryType, int brandType)
        {
            return DbHelper.List<CategoryNavig>(
                "SELECT n.NavigType, n.CategoryID, c.CategoryName, n.ChildID, "
                + "CASE WHEN n.NavigType = @p1 THEN b.BrandName ELSE cc.CategoryName END AS ChildName, n.OrderID "
                + "FROM CategoryNavig n "
                + "INNER JOIN Category c ON c.CategoryID = n.CategoryID "
                + "LEFT JOIN Category cc ON n.NavigType = @p0 AND cc.CategoryID = n.ChildID "
                + "LEFT JOIN Brand b ON n.NavigType = @p1 AND b.BrandID = n.ChildID "
                + "WHERE n.NavigType IN (@p0, @p1) "
                + "ORDER BY n.NavigType, c.OrderID, n.OrderID, n.NavigID",
                categoryType, brandType);
        }

        /// <summary>
        /// 某页面 (1 = 首页) 的图片广告
        /// </summary>
        public IList<RecommendImages> GetCategoryADImg(int pageID)
        {
            return DbHelper.List<RecommendImages>(
                "SELECT ImgID, PageID, CategoryID, Type, RankRate, ImgTitle, ImgURL, LinkURL, ShowDate FROM RecommendImages "
                + "WHERE PageID = @p0 ORDER BY Type, RankRate, ShowDate DESC, ImgID",
                pageID);
        }

        public IList<Category> GetCategoryChild(int categoryID)
        {
            throw new NotImplementedException();
        }

        public IList<Category> GetCategoryInfo(int categoryID)
        {
            throw new NotImplementedException();
        }

        public IList<Category> GetCategoryParent(int categoryID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetNavigTable(int categoryID, int pageID, int type)
        {
            throw new NotImplementedException();
        }

        public DataTable GetReCommendBrandList(int categoryID, int top)
        {
            throw new NotImplementedException();
        }
    }
}
