using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    /// <summary>
    /// 商品
    /// </summary>
    public class ProductModule : BizModule
    {
        /// <summary>
        /// 首页各顶级分类块的商品 (CategoryID/CategoryName 为该顶级分类)
        /// </summary>
        public IList<ProductListItem> GetIndexCategoryProduct()
        {
            return DbHelper.List<ProductListItem>(
                "SELECT i.CategoryID, c.CategoryName, i.ListOrderID, p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, "
                + "p.MarketPrice, p.SalePrice, p.UnitWeight, p.BrandID, b.BrandName, p.Size80, p.Size125, p.Size220 "
                + "FROM IndexCategoryProduct i "
                + "INNER JOIN Category c ON c.CategoryID = i.CategoryID "
                + "INNER JOIN Product p ON p.ProductID = i.ProductID "
                + "LEFT JOIN Brand b ON b.BrandID = p.BrandID "
                + "ORDER BY c.OrderID, i.CategoryID, i.ListOrderID, i.ID");
        }

        /// <summary>
        /// 首页各二级分类的排行 (CategoryID1 顶级分类, CategoryID2/CategoryName2 二级分类, OrderID 二级分类的顺序)
        /// </summary>
        public DataTable GetIndexCategoryRank()
        {
            return DbHelper.GetTable(
                "SELECT c.ParentID AS CategoryID1, c.OrderID, c.CategoryID AS CategoryID2, c.CategoryName AS CategoryName2, r.RankRate, "
                + "p.ProductID, p.ProductName, p.ProductDesc, p.SalePrice, p.Size80 "
                + "FROM IndexCategoryRank r "
                + "INNER JOIN Category c ON c.CategoryID = r.CategoryID "
                + "INNER JOIN Product p ON p.ProductID = r.ProductID "
                + "ORDER BY c.OrderID, r.RankRate, r.ID");
        }

        /// <summary>
        /// 充值商品: 该分类及其下级分类的商品 (ProductSpec 为面值, CategoryName 为所属运营商分类)
        /// </summary>
        public IList<ProductListItem> GetRechargeProductList(int categoryID)
        {
            return DbHelper.List<ProductListItem>(
                "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, p.MarketPrice, p.SalePrice, p.UnitWeight, "
                + "p.CategoryID, c.CategoryName, p.BrandID "
                + "FROM Product p "
                + "INNER JOIN Category c ON c.CategoryID = p.CategoryID "
                + "WHERE p.CategoryID = @p0 OR c.ParentID = @p0 "
                + "ORDER BY p.SalePrice, p.ProductID",
                categoryID);
        }

        public DataTable GetAllProductList()
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetBrandProduct(int brandID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetBrowseProduct(string[] productIDs)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, decimal> GetCCBSalePrice()
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetCategoryCommend(int categoryID, int pageID, int count, int type)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetCategoryProductList(int categoryID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetPageShowCategory(int pageID, int categoryID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetSameCategoryProduct(int categoryID, int size, int productID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetSearchProduct(string[] keywords, int topNum, int categoryID, int brandID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetProductList(IList<ProductListItem> list, int pageID, int pageSize, out int total, string sort)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetProductList(IList<ProductListItem> list, int pageID, int pageSize, out int total, string sort, int brandID)
        {
            throw new NotImplementedException();
        }

        public ProductListItem GetProduct(int productID)
        {
            throw new NotImplementedException();
        }

        public IList<ProductListItem> GetProduct(int[] productIDs)
        {
            throw new NotImplementedException();
        }

        public DataSet GetProductDetail(int productID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetProductPointList(int pageID, int pageSize, out int total)
        {
            throw new NotImplementedException();
        }

        public IList<Areas> GetFreeShippingArea(int productID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, decimal> CheckFreeShippingProduct(int userAddressID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, decimal> CheckFreeShippingProduct(string areaName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 不能配送到该仓库区域的商品
        /// </summary>
        public IList<int> GetProdcutWareHouse(int[] productIDs, int wareHouse)
        {
            throw new NotImplementedException();
        }

        public DataViewRecord GetSaleProduct(int productID)
        {
            throw new NotImplementedException();
        }

        public DataViewRecord GetSaleProduct(int productID, bool flag)
        {
            throw new NotImplementedException();
        }

        public IList<DataViewRecord> GetGiftProduct(int productID, decimal amount, int number)
        {
            throw new NotImplementedException();
        }

        public ProductGroup GetProductGroup(int groupID)
        {
            throw new NotImplementedException();
        }

        public IList<DataViewRecord> GetGroupProducts(int groupID)
        {
            throw new NotImplementedException();
        }

        public DataViewRecord GetPromotionGift(int promotionActionID)
        {
            throw new NotImplementedException();
        }

        public int[] GetPromotionCodeProduct(int promotionPageID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, int> GetProductAllowNum()
        {
            throw new NotImplementedException();
        }

        public Dictionary<int, int> GetUserPanicbuy(int userID)
        {
            throw new NotImplementedException();
        }

        public int GetSureComment(int productID, int userID, DateTime since)
        {
            throw new NotImplementedException();
        }
    }
}
