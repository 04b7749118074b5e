/*
 * Reads the category tree, the home and channel navigation, category image ads and recommended
 * brands, all through DbHelper. Lookups by id return lists that are empty when no row matches.
 * GetCategoryParent builds the path to the top by calling GetCategoryInfo once per level. Brand
 * navigation rows and category navigation rows share the CategoryNavig table and are told apart by
 * NavigType.
 */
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
            return DbHelper.List<Category>(
                "SELECT CategoryID, CategoryName, ParentID, CategoryLevel, OrderID FROM Category ORDER BY OrderID, CategoryID");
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
            // Each LEFT JOIN carries the NavigType test in its ON clause, so a row joins either a
            // child category or a brand, never both, and the CASE takes ChildName from the side
            // that can match. A child id with no matching row leaves ChildName null but keeps the
            // row.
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
            // Within a Type, images are ordered by RankRate, then newest ShowDate first, with
            // ImgID breaking ties.
            return DbHelper.List<RecommendImages>(
                "SELECT ImgID, PageID, CategoryID, Type, RankRate, ImgTitle, ImgURL, LinkURL, ShowDate FROM RecommendImages "
                + "WHERE PageID = @p0 ORDER BY Type, RankRate, ShowDate DESC, ImgID",
                pageID);
        }

        /// <summary>
        /// 该分类 (第一个) 及其下级分类
        /// </summary>
        public IList<Category> GetCategoryChild(int categoryID)
        {
            // CategoryID = @p0 evaluates to 1 for the category itself and 0 for its children, so
            // sorting on it DESC puts the category first. For example, category 5 with children 8
            // and 9 gives 5 and then 8 and 9 in OrderID order.
            return DbHelper.List<Category>(
                "SELECT CategoryID, CategoryName, ParentID, CategoryLevel, OrderID FROM Category WHERE CategoryID = @p0 OR ParentID = @p0 "
                + "ORDER BY CategoryID = @p0 DESC, OrderID, CategoryID",
                categoryID);
        }

        /// <summary>
        /// 该分类 (不存在时为空)
        /// </summary>
        public IList<Category> GetCategoryInfo(int categoryID)
        {
            return DbHelper.List<Category>(
                "SELECT CategoryID, CategoryName, ParentID, CategoryLevel, OrderID FROM Category WHERE CategoryID = @p0", categoryID);
        }

        /// <summary>
        /// 从顶级分类到该分类的各级分类
        /// </summary>
        public IList<Category> GetCategoryParent(int categoryID)
        {
            // The list is filled from the bottom up and ends ordered from the top-level category
            // down to the given one.
            List<Category> list = new List<Category>();
            IList<Category> category = GetCategoryInfo(categoryID);
            while (category.Count > 0)
            {
                // Inserting at index 0 puts each parent before the categories already collected.
                list.Insert(0, category[0]);
                // The walk stops when GetCategoryInfo finds no row for the ParentID. For example,
                // category 12 under 3, whose ParentID matches no row, gives [3, 12]. An unknown
                // categoryID gives an empty list.
                category = GetCategoryInfo(category[0].ParentID);
            }
            return list;
        }

        /// <summary>
        /// 频道页导航: 该分类的各下级分类 (CategoryID, CategoryName, OrderID), 每个下级分类按其子分类 (ChildID, ChildName)
        /// 各出一行, 没有子分类时出一行 (ChildID 为空); 各页面与类型 (pageID, type) 取数相同
        /// </summary>
        public DataTable GetNavigTable(int categoryID, int pageID, int type)
        {
            // The LEFT JOIN keeps a subcategory without children as one row with null ChildID and
            // ChildName. pageID and type do not enter the query.
            return DbHelper.GetTable(
                "SELECT s.CategoryID, s.CategoryName, s.OrderID, c.CategoryID AS ChildID, c.CategoryName AS ChildName "
                + "FROM Category s LEFT JOIN Category c ON c.ParentID = s.CategoryID "
                + "WHERE s.ParentID = @p0 ORDER BY s.OrderID, s.CategoryID, c.OrderID, c.CategoryID",
                categoryID);
        }

        /// <summary>
        /// CategoryNavig.NavigType of the brand rows
        /// </summary>
        private const int BrandNavigType = 1;

        /// <summary>
        /// 分类的推荐品牌 (首页导航中列在该分类下的品牌, BrandID, BrandName), 最多 top 个
        /// </summary>
        public DataTable GetReCommendBrandList(int categoryID, int top)
        {
            // The inner join drops navigation rows whose brand row does not exist. BrandNavigType
            // fixes the brand rows here, while GetNavigList takes the type as an argument. LIMIT
            // @p1 caps the rows at top.
            return DbHelper.GetTable(
                "SELECT b.BrandID, b.BrandName FROM CategoryNavig n INNER JOIN Brand b ON b.BrandID = n.ChildID "
                + "WHERE n.NavigType = @p2 AND n.CategoryID = @p0 ORDER BY n.OrderID, n.NavigID LIMIT @p1",
                categoryID, top, BrandNavigType);
        }
    }
}
