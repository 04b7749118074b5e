/*
 * Reads product data. GetProduct maps one Product row into a ProductListItem, and GetProductGift
 * returns ProductGift rows unmapped as a DataTable.
 */
using System;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.DB.Service
{
    public class ProductService
    {
        public ProductListItem GetProduct(int productID)
        {
            // Returns null when no product has this id. Unselected columns leave the item's other
            // properties at their defaults.
            return DbHelper.First<ProductListItem>("SELECT ProductID, ProductName, ProductDesc, ProductSpec, KeyWord, CategoryID, BrandID, MarketPrice, SalePrice, UnitWeight "
                + "FROM Product WHERE ProductID = @p0", productID);
        }

        public static DataTable GetProductGift(int giftID)
        {
            // Returns an empty table, not null, when the gift id is unknown.
            return DbHelper.GetTable("SELECT GiftID, ProductID, GiftProductID, GiftQuantity, MinQuantity, MinAmount, CanUsePromotionCode FROM ProductGift WHERE GiftID = @p0", giftID);
        }
    }
}
