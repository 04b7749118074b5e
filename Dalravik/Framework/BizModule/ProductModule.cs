/*
 * Serves the storefront's product reads: list items, home-page and channel blocks, search,
 * details, promotions, gifts and shipping fees. Each method builds a SQL string that DbHelper runs
 * with positional @pN parameters, bound to the arguments by index. Several queries share
 * ListColumns, ListJoins and InCategory, which must be used together because InCategory refers to
 * the aliases c and pc that ListJoins defines. Cart-facing methods return DataViewRecord objects
 * whose keys come from dotted column aliases such as Product.ProductID, and GetSaleProduct adds
 * SalePromotion keys to such a record. The GetProductList overloads filter, sort and page a list
 * fetched earlier, in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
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
            // LEFT JOIN Brand keeps products without a brand, with a null BrandName. Rows are
            // grouped by the top-level category's OrderID, then ordered by each block's
            // ListOrderID, with ID as the last tiebreak.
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
            // CategoryID1 is the parent of the ranked category, so callers can group ranked
            // second-level categories under their top-level block; rows with equal OrderID go by
            // RankRate ascending.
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
            // Unlike InCategory, this covers only the category and its direct children, one level
            // down; the cheapest products come first.
            return DbHelper.List<ProductListItem>(
                "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, p.MarketPrice, p.SalePrice, p.UnitWeight, "
                + "p.CategoryID, c.CategoryName, p.BrandID "
                + "FROM Product p "
                + "INNER JOIN Category c ON c.CategoryID = p.CategoryID "
                + "WHERE p.CategoryID = @p0 OR c.ParentID = @p0 "
                + "ORDER BY p.SalePrice, p.ProductID",
                categoryID);
        }

        /// <summary>
        /// Columns of a ProductListItem; the joins they need follow "FROM Product p"
        /// </summary>
        private const string ListColumns = "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, p.KeyWord, p.CategoryID, c.CategoryName, "
            + "p.BrandID, b.BrandName, p.MarketPrice, p.SalePrice, p.UnitWeight, p.Size80, p.Size125, p.Size220";

        /// <summary>
        /// Joins of the product p: c its category, pc the parent of that category, b its brand
        /// </summary>
        private const string ListJoins = " INNER JOIN Category c ON c.CategoryID = p.CategoryID "
            + "LEFT JOIN Category pc ON pc.CategoryID = c.ParentID "
            + "LEFT JOIN Brand b ON b.BrandID = p.BrandID ";

        /// <summary>
        /// The product is in category @p0 or in one of its sub categories (two levels down)
        /// </summary>
        private const string InCategory = "(p.CategoryID = @p0 OR c.ParentID = @p0 OR pc.ParentID = @p0)";

        /// <summary>
        /// 所有商品 (商品推广的 XML 数据)
        /// </summary>
        public DataTable GetAllProductList()
        {
            // Has no filter, so it returns every product with its category and brand names; the
            // INNER JOIN on Category drops products whose category row is missing.
            return DbHelper.GetTable(
                "SELECT p.ProductID, p.ProductName, p.MarketPrice, p.SalePrice, p.ProductSpec, p.Inventory, p.Size125, p.Size220, "
                + "p.ProductDesc, p.TextDesc, c.CategoryName, b.BrandName FROM Product p" + ListJoins + "ORDER BY p.ProductID");
        }

        /// <summary>
        /// 某品牌的商品
        /// </summary>
        public IList<ProductListItem> GetBrandProduct(int brandID)
        {
            // ListJoins begins and ends with a space, so the fragments join into one SQL statement
            // with no extra separators.
            return DbHelper.List<ProductListItem>(
                ListColumns + " FROM Product p" + ListJoins + "WHERE p.BrandID = @p0 ORDER BY p.CategoryID, p.ProductID", brandID);
        }

        /// <summary>
        /// 浏览过的商品, 按 productIDs 的顺序
        /// </summary>
        public IList<ProductListItem> GetBrowseProduct(string[] productIDs)
        {
            // int.Parse throws FormatException on a non-numeric entry; Distinct keeps the first
            // occurrence, so ["5", "3", "5"] becomes [5, 3].
            int[] ids = productIDs.Select(int.Parse).Distinct().ToArray();
            // One query fetches all the products, in whatever order the database returns them.
            IList<ProductListItem> list = GetProduct(ids);
            // Reorders the fetched items to follow ids and drops ids that have no product row: for
            // [5, 3] with only 3 found, the result is [3].
            return ids.Select(id => list.FirstOrDefault(p => p.ProductID == id)).Where(p => p != null).ToList();
        }

        public Dictionary<int, decimal> GetCCBSalePrice()
        {
            // Product -> its price when paid with a CCB card.
            Dictionary<int, decimal> prices = new Dictionary<int, decimal>();
            foreach (DataRow row in DbHelper.GetTable("SELECT ProductID, SalePrice FROM CCBSalePrice").Rows)
            {
                // Dictionary.Add throws ArgumentException if CCBSalePrice holds the same ProductID
                // twice.
                prices.Add(Convert.ToInt32(row["ProductID"]), Convert.ToDecimal(row["SalePrice"]));
            }
            return prices;
        }

        /// <summary>
        /// 分类的推荐商品: 某页面 (2 = 频道页, 3 = 分类列表页) 某类推荐 (type) 的前 count 个, 按 ListOrderID
        /// </summary>
        public IList<ProductListItem> GetCategoryCommend(int categoryID, int pageID, int count, int type)
        {
            // Arguments bind by position: @p0 categoryID, @p1 pageID, @p2 count, @p3 type, so
            // LIMIT takes count even though type appears first in the SQL text; r.ListOrderID is
            // appended to the shared column list.
            return DbHelper.List<ProductListItem>(
                ListColumns + ", r.ListOrderID FROM CategoryCommend r INNER JOIN Product p ON p.ProductID = r.ProductID" + ListJoins
                + "WHERE r.CategoryID = @p0 AND r.PageID = @p1 AND r.Type = @p3 ORDER BY r.ListOrderID, r.ID LIMIT @p2",
                categoryID, pageID, count, type);
        }

        /// <summary>
        /// 分类及其下级分类的商品
        /// </summary>
        public IList<ProductListItem> GetCategoryProductList(int categoryID)
        {
            // InCategory needs the pc alias from ListJoins; a product in a grandchild category
            // matches through pc.ParentID.
            return DbHelper.List<ProductListItem>(
                ListColumns + " FROM Product p" + ListJoins + "WHERE " + InCategory + " ORDER BY p.ProductID", categoryID);
        }

        /// <summary>
        /// 频道页的分类块: 该分类的各下级分类 (CategoryID/CategoryName 为下级分类) 及其下的商品;
        /// 各页面 (pageID) 取数相同
        /// </summary>
        public IList<ProductListItem> GetPageShowCategory(int pageID, int categoryID)
        {
            // s is each direct child of categoryID, and c matches s itself or any child of s, so
            // each product in a subcategory or one level below it appears under that subcategory.
            // pageID is not bound, so only @p0 is used.
            return DbHelper.List<ProductListItem>(
                "SELECT s.CategoryID, s.CategoryName, p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, p.BrandID, "
                + "p.MarketPrice, p.SalePrice, p.Size80, p.Size125, p.Size220 "
                + "FROM Category s "
                + "INNER JOIN Category c ON c.CategoryID = s.CategoryID OR c.ParentID = s.CategoryID "
                + "INNER JOIN Product p ON p.CategoryID = c.CategoryID "
                + "WHERE s.ParentID = @p0 ORDER BY s.OrderID, s.CategoryID, p.ProductID",
                categoryID);
        }

        /// <summary>
        /// 同分类的其他商品 (不含 productID), 最多 size 个
        /// </summary>
        public IList<ProductListItem> GetSameCategoryProduct(int categoryID, int size, int productID)
        {
            // Only the exact category counts, not its subcategories; @p1 is size and @p2 the
            // excluded productID, matching the argument order.
            return DbHelper.List<ProductListItem>(
                ListColumns + " FROM Product p" + ListJoins + "WHERE p.CategoryID = @p0 AND p.ProductID <> @p2 ORDER BY p.ProductID LIMIT @p1",
                categoryID, size, productID);
        }

        /// <summary>
        /// 搜索: 名称、关键字或描述含每个关键词的商品, categoryID/brandID 为 0 时不限, 最多 topNum 个
        /// </summary>
        public IList<ProductListItem> GetSearchProduct(string[] keywords, int topNum, int categoryID, int brandID)
        {
            // The first three arguments fix @p0 as categoryID, @p1 as brandID and @p2 as topNum,
            // so keyword parameters start at @p3.
            List<object> args = new List<object> { categoryID, brandID, topNum };
            // @p0 = 0 and @p1 = 0 turn off the category and brand filters when the caller passes
            // 0.
            StringBuilder sql = new StringBuilder(ListColumns + " FROM Product p" + ListJoins
                + "WHERE (@p0 = 0 OR " + InCategory + ") AND (@p1 = 0 OR p.BrandID = @p1)");
            foreach (string keyword in keywords)
            {
                // Each keyword gets the next free index: keywords ["tea", "cup"] produce
                // conditions on @p3 and @p4. A product must match every keyword in at least one of
                // name, keyword or description; an empty array adds no keyword condition.
                sql.AppendFormat(" AND (p.ProductName LIKE @p{0} OR p.KeyWord LIKE @p{0} OR p.ProductDesc LIKE @p{0})", args.Count);
                // The percent signs make each LIKE a substring match. The name is formatted from
                // args.Count before Add, so the name and its value share an index.
                args.Add("%" + keyword + "%");
            }
            sql.Append(" ORDER BY p.ProductID LIMIT @p2");
            return DbHelper.List<ProductListItem>(sql.ToString(), args.ToArray());
        }

        /// <summary>
        /// 排序并分页, 见 GetProductList(list, pageID, pageSize, out total, sort, brandID)
        /// </summary>
        public IList<ProductListItem> GetProductList(IList<ProductListItem> list, int pageID, int pageSize, out int total, string sort)
        {
            // brandID 0 means no brand filter.
            return GetProductList(list, pageID, pageSize, out total, sort, 0);
        }

        /// <summary>
        /// 商品列表的一页: brandID 不为 0 时只取该品牌; sort 为 "20"/"21" 按价格升/降序, "30"/"31" 按上架先后/最新,
        /// 其他 (如 "10") 保持原顺序; total 为筛选后的商品数
        /// </summary>
        public IList<ProductListItem> GetProductList(IList<ProductListItem> list, int pageID, int pageSize, out int total, string sort, int brandID)
        {
            // Filtering happens before counting, so total counts only the chosen brand's items.
            IEnumerable<ProductListItem> items = brandID == 0 ? list : list.Where(p => p.BrandID == brandID);
            // The last character sets the direction and the first picks the key, so "21" sorts by
            // SalePrice descending and "30" by ProductID ascending; any other value, or null,
            // keeps the incoming order.
            bool descending = sort != null && sort.EndsWith("1");
            if (sort != null && sort.StartsWith("2"))
            {
                items = descending ? items.OrderByDescending(p => p.SalePrice) : items.OrderBy(p => p.SalePrice);
            }
            else if (sort != null && sort.StartsWith("3"))
            {
                items = descending ? items.OrderByDescending(p => p.ProductID) : items.OrderBy(p => p.ProductID);
            }
            // Materialized once, so total and the page come from the same sequence.
            List<ProductListItem> result = items.ToList();
            total = result.Count;
            // pageID is 1-based: pageID 3 with pageSize 10 skips 20 items and takes up to 10, and
            // a page past the end yields an empty list.
            return result.Skip((pageID - 1) * pageSize).Take(pageSize).ToList();
        }

        public ProductListItem GetProduct(int productID)
        {
            // Uses the same columns and joins as the list queries, so the single item carries the
            // same fields as list items.
            return DbHelper.First<ProductListItem>(ListColumns + " FROM Product p" + ListJoins + "WHERE p.ProductID = @p0", productID);
        }

        /// <summary>
        /// 这些编号的商品
        /// </summary>
        public IList<ProductListItem> GetProduct(int[] productIDs)
        {
            // Builds one parameter name per id in array order, so [7, 9] gives "@p0, @p1" and the
            // ids bind to those names by position.
            string names = string.Join(", ", productIDs.Select((id, i) => "@p" + i));
            return DbHelper.List<ProductListItem>(
                ListColumns + " FROM Product p" + ListJoins + "WHERE p.ProductID IN (" + names + ")", productIDs.Cast<object>().ToArray());
        }

        /// <summary>
        /// 商品详情: Tables[0] 商品, Tables[1] 含该商品的组合 (ProductGroupID, ProductGroupName, GroupPrice 为组合优惠),
        /// Tables[2] 这些组合的商品 (ProductGroupID, ProductQuantity, 价格)
        /// </summary>
        public DataSet GetProductDetail(int productID)
        {
            // Three statements run as one batch and share @p0, so the DataSet holds three tables
            // in this order; Tables[2] lists every item of the matched groups, including the
            // requested product.
            return DbHelper.GetDataSet(
                "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.ProductSpec, p.KeyWord, p.TextDesc, p.CategoryID, c.CategoryName, "
                + "p.BrandID, b.BrandName, p.MarketPrice, p.SalePrice, p.Inventory, p.UnitWeight, p.SaleType, p.ScoreRule, p.Size80, p.Size220 "
                + "FROM Product p" + ListJoins + "WHERE p.ProductID = @p0;"
                + "SELECT g.ProductGroupID, g.ProductGroupName, g.GroupPrice FROM ProductGroup g "
                + "WHERE g.ProductGroupID IN (SELECT ProductGroupID FROM ProductGroupDetail WHERE ProductID = @p0) ORDER BY g.ProductGroupID;"
                + "SELECT d.ProductGroupID, d.ProductQuantity, p.ProductID, p.ProductName, p.MarketPrice, p.SalePrice, p.Size80 "
                + "FROM ProductGroupDetail d INNER JOIN Product p ON p.ProductID = d.ProductID "
                + "WHERE d.ProductGroupID IN (SELECT ProductGroupID FROM ProductGroupDetail WHERE ProductID = @p0) ORDER BY d.ProductGroupID, d.ID",
                productID);
        }

        /// <summary>
        /// 积分兑换商品的一页 (Score 为所需积分), total 为总数
        /// </summary>
        public DataSet GetProductPointList(int pageID, int pageSize, out int total)
        {
            // total is a separate COUNT over ProductPoint rows, not a count of the joined rows the
            // page query returns.
            total = Convert.ToInt32(DbHelper.Scalar("SELECT COUNT(*) FROM ProductPoint"));
            // OFFSET is (pageID - 1) * pageSize, so pageID 2 with pageSize 15 starts at row 15.
            return DbHelper.GetDataSet(
                "SELECT p.ProductID, p.ProductName, p.ProductDesc, p.MarketPrice, p.Size220, s.Score "
                + "FROM ProductPoint s INNER JOIN Product p ON p.ProductID = s.ProductID "
                + "ORDER BY s.OrderID, s.ID LIMIT @p0 OFFSET @p1",
                pageSize, (pageID - 1) * pageSize);
        }

        /// <summary>
        /// 该商品免运费 (DeliverFee 为 0) 的地区, AreaID 为 0 表示所有地区
        /// </summary>
        public IList<Areas> GetFreeShippingArea(int productID)
        {
            // LEFT JOIN Areas keeps the AreaID 0 row, which matches no area, with null name
            // fields; only rows whose DeliverFee is 0 count as free.
            return DbHelper.List<Areas>(
                "SELECT f.AreaID, a.AreaName, a.AreaLevel, a.ParentID FROM ProductFreeShipping f LEFT JOIN Areas a ON a.AreaID = f.AreaID "
                + "WHERE f.ProductID = @p0 AND f.DeliverFee = 0 ORDER BY f.AreaID",
                productID);
        }

        public Dictionary<int, decimal> CheckFreeShippingProduct(int userAddressID)
        {
            // Products with their own delivery fee to the province of the address: product -> fee.
            Areas province = CreateModule<UserAddressModule>().GetAreasList(userAddressID).FirstOrDefault(a => a.AreaLevel == 1);
            // The first level-1 area in the address's area list is taken as the province; if there
            // is none, 0 is bound, so only rows for all areas (AreaID 0) match.
            return FreeShippingFees("AreaID = 0 OR AreaID = @p0", province == null ? 0 : province.AreaID);
        }

        /// <summary>
        /// A level-1 area matches when its name is a prefix of areaName or areaName is a prefix of
        /// its name; a null areaName is bound as an empty string.
        /// </summary>
        public Dictionary<int, decimal> CheckFreeShippingProduct(string areaName)
        {
            // The same for the province named at the start of areaName.
            return FreeShippingFees("AreaID = 0 OR AreaID IN (SELECT AreaID FROM Areas WHERE AreaLevel = 1 AND (@p0 LIKE CONCAT(AreaName, '%') OR AreaName LIKE CONCAT(@p0, '%')))",
                areaName ?? string.Empty);
        }

        /// <summary>
        /// 不能配送到该仓库区域的商品
        /// </summary>
        public IList<int> GetProdcutWareHouse(int[] productIDs, int wareHouse)
        {
            // wareHouse is @p0, so product ids take @p1 onward: [4, 8] gives IN (@p1, @p2).
            List<object> args = new List<object> { wareHouse };
            List<string> names = new List<string>();
            foreach (int productID in productIDs)
            {
                names.Add("@p" + args.Count);
                args.Add(productID);
            }
            // Returns, as ints, the ids from the requested set that have a ProductWareHouse row
            // for this warehouse.
            return DbHelper.GetTable("SELECT ProductID FROM ProductWareHouse WHERE WareHouse = @p0 AND ProductID IN (" + string.Join(", ", names) + ")", args.ToArray())
                .AsEnumerable().Select(r => Convert.ToInt32(r["ProductID"])).ToList();
        }

        /// <summary>
        /// 购物车商品 (Product.*, Price, Inventory) 及其进行中的促销 SalePromotion.* (抢购活动另有 SalePromotion.PanicbuyGroup); 无此商品为 null
        /// </summary>
        public DataViewRecord GetSaleProduct(int productID)
        {
            // Includes the running promotion by default.
            return GetSaleProduct(productID, false);
        }

        /// <summary>
        /// productOnly 为 true 时只取商品本身, 不带促销
        /// </summary>
        public DataViewRecord GetSaleProduct(int productID, bool productOnly)
        {
            // Backtick aliases give the record dotted keys such as Product.ProductID, and
            // SalePrice is exposed as Price.
            IList<DataViewRecord> products = DbHelper.Records(
                "SELECT ProductID AS `Product.ProductID`, ProductName AS `Product.ProductName`, UnitWeight AS `Product.UnitWeight`, "
                + "ScoreRule AS `Product.ScoreRule`, SaleType AS `Product.SaleType`, SalePrice AS Price, Inventory "
                + "FROM Product WHERE ProductID = @p0",
                productID);
            // With no product row the method returns null before any promotion lookup.
            if (products.Count == 0)
            {
                return null;
            }
            DataViewRecord product = products[0];
            // Only a promotion whose activity is running now counts, and of several the lowest
            // SalePromotionID wins; productOnly skips this query and leaves sale null.
            DataRow sale = productOnly ? null : DbHelper.GetRow(
                "SELECT sp.SalePromotionID, sp.SalePromotionPrice, sp.BuyNumType, sp.AllowQuantity, sp.PanicbuyGroup, a.ActivityType "
                + "FROM SalePromotion sp "
                + "INNER JOIN SaleGroup g ON g.SaleGroupID = sp.PanicbuyGroup "
                + "INNER JOIN SaleActivity a ON a.ActivityID = g.ActivityID "
                + "WHERE sp.ProductID = @p0 AND a.StartDate <= NOW() AND a.EndDate >= NOW() "
                + "ORDER BY sp.SalePromotionID LIMIT 1",
                productID);
            if (sale != null)
            {
                product.Add("SalePromotion.SalePromotionID", sale["SalePromotionID"]);
                product.Add("SalePromotion.SalePromotionPrice", sale["SalePromotionPrice"]);
                product.Add("SalePromotion.BuyNumType", sale["BuyNumType"]);
                product.Add("SalePromotion.AllowQuantity", sale["AllowQuantity"]);
                // The PanicbuyGroup key is added only when ActivityType is 2; for other running
                // activities the record holds just the four SalePromotion keys above.
                if (Convert.ToInt32(sale["ActivityType"]) == 2)
                {
                    product.Add("SalePromotion.PanicbuyGroup", sale["PanicbuyGroup"]);
                }
            }
            return product;
        }

        /// <summary>
        /// 买 number 件共 amount 元时可选的赠品
        /// </summary>
        public IList<DataViewRecord> GetGiftProduct(int productID, decimal amount, int number)
        {
            // A gift qualifies only when both thresholds are met: with amount 200 and number 2, a
            // gift needing MinAmount 150 and MinQuantity 3 is excluded.
            return DbHelper.Records(
                "SELECT g.GiftID AS `ProductGift.GiftID`, g.GiftQuantity AS `Total.GiftQuantity`, p.ProductID AS `Product.ProductID`, "
                + "p.ProductName AS `Product.ProductName`, p.UnitWeight AS `Product.UnitWeight`, p.SaleType AS `Product.SaleType`, p.Inventory "
                + "FROM ProductGift g INNER JOIN Product p ON p.ProductID = g.GiftProductID "
                + "WHERE g.ProductID = @p0 AND g.MinAmount <= @p1 AND g.MinQuantity <= @p2 ORDER BY g.GiftID",
                productID, amount, number);
        }

        public ProductGroup GetProductGroup(int groupID)
        {
            return DbHelper.First<ProductGroup>(
                "SELECT ProductGroupID, ProductGroupName, GroupPrice, ScoreRule FROM ProductGroup WHERE ProductGroupID = @p0", groupID);
        }

        /// <summary>
        /// 组合中的商品及每组的数量
        /// </summary>
        public IList<DataViewRecord> GetGroupProducts(int groupID)
        {
            // Aliases give keys such as ProductGroup.ProductQuantity, the count of each product
            // per group, and expose SalePrice as Price.
            return DbHelper.Records(
                "SELECT d.ProductGroupID AS `ProductGroup.GroupID`, d.ProductQuantity AS `ProductGroup.ProductQuantity`, p.ProductID AS `Product.ProductID`, "
                + "p.ProductName AS `Product.ProductName`, p.UnitWeight AS `Product.UnitWeight`, p.SalePrice AS Price, p.Inventory "
                + "FROM ProductGroupDetail d INNER JOIN Product p ON p.ProductID = d.ProductID "
                + "WHERE d.ProductGroupID = @p0 ORDER BY d.ID",
                groupID);
        }

        /// <summary>
        /// 促销行动的赠品 (加 SaleAmount 元换购); 无赠品为 null
        /// </summary>
        public DataViewRecord GetPromotionGift(int promotionActionID)
        {
            IList<DataViewRecord> gifts = DbHelper.Records(
                "SELECT a.PromotionActionID AS `PromotionAction.PromotionActionID`, a.AllowAmount AS `PromotionAction.AllowAmount`, "
                + "a.SaleAmount AS `PromotionAction.SaleAmount`, a.GiftProductID AS `PromotionAction.GiftProductID`, "
                + "a.GiftProductQuantity AS `PromotionAction.GiftProductQuantity`, p.ProductID AS `Product.ProductID`, "
                + "p.ProductName AS `Product.ProductName`, p.UnitWeight AS `Product.UnitWeight`, p.Inventory "
                + "FROM PromotionAction a INNER JOIN Product p ON p.ProductID = a.GiftProductID WHERE a.PromotionActionID = @p0",
                promotionActionID);
            // Returns null when the action or its gift product is missing, because the join is
            // INNER.
            return gifts.Count == 0 ? null : gifts[0];
        }

        public int[] GetPromotionCodeProduct(int promotionPageID)
        {
            // Returns the ids of the products attached to the promotion page, converted to int.
            return DbHelper.GetTable("SELECT ProductID FROM PromotionPageProduct WHERE PromotionPageID = @p0", promotionPageID)
                .AsEnumerable().Select(r => Convert.ToInt32(r["ProductID"])).ToArray();
        }

        /// <summary>
        /// 进行中的限量促销商品还可售出的数量 (商品ID -> TotalQuantity 减去未取消订单已买的促销数量)
        /// </summary>
        public Dictionary<int, int> GetProductAllowNum()
        {
            Dictionary<int, int> allowNum = new Dictionary<int, int>();
            // AllowNum is TotalQuantity minus the promotion quantities of type 0 or 1 in orders
            // whose status is not 2. IFNULL gives the full TotalQuantity when nothing is sold; 100
            // with 30 sold gives 70.
            DataTable table = DbHelper.GetTable(
                "SELECT sp.ProductID, sp.TotalQuantity - IFNULL((SELECT SUM(op.PromotionQuantity) FROM OrderPromotion op "
                + "INNER JOIN Orders o ON o.OrderID = op.OrderID "
                + "WHERE op.PromotionID = sp.SalePromotionID AND op.PromotionType IN (0, 1) AND o.OrderStatus <> 2), 0) AS AllowNum "
                + "FROM SalePromotion sp "
                + "INNER JOIN SaleGroup g ON g.SaleGroupID = sp.PanicbuyGroup "
                + "INNER JOIN SaleActivity a ON a.ActivityID = g.ActivityID "
                + "WHERE sp.TotalQuantity > 0 AND a.StartDate <= NOW() AND a.EndDate >= NOW() "
                + "ORDER BY sp.SalePromotionID DESC");
            // The indexer overwrites, and rows come by SalePromotionID descending, so for a
            // product with several running promotions the figure for the lowest SalePromotionID is
            // kept.
            foreach (DataRow row in table.Rows)
            {
                allowNum[Convert.ToInt32(row["ProductID"])] = Convert.ToInt32(row["AllowNum"]);
            }
            return allowNum;
        }

        /// <summary>
        /// 会员在进行中的抢购活动里已买的促销 (SalePromotionID -> 数量, 不计已取消的订单)
        /// </summary>
        public Dictionary<int, int> GetUserPanicbuy(int userID)
        {
            Dictionary<int, int> panicbuy = new Dictionary<int, int>();
            // Grouping by PromotionID gives one row per promotion, so Add below meets no duplicate
            // key; only running activities of type 2 count.
            DataTable table = DbHelper.GetTable(
                "SELECT op.PromotionID, SUM(op.PromotionQuantity) AS Quantity FROM OrderPromotion op "
                + "INNER JOIN Orders o ON o.OrderID = op.OrderID "
                + "INNER JOIN SalePromotion sp ON sp.SalePromotionID = op.PromotionID "
                + "INNER JOIN SaleGroup g ON g.SaleGroupID = sp.PanicbuyGroup "
                + "INNER JOIN SaleActivity a ON a.ActivityID = g.ActivityID "
                + "WHERE o.OrderUser = @p0 AND o.OrderStatus <> 2 AND op.PromotionType IN (0, 1) "
                + "AND a.ActivityType = 2 AND a.StartDate <= NOW() AND a.EndDate >= NOW() "
                + "GROUP BY op.PromotionID",
                userID);
            foreach (DataRow row in table.Rows)
            {
                panicbuy.Add(Convert.ToInt32(row["PromotionID"]), Convert.ToInt32(row["Quantity"]));
            }
            return panicbuy;
        }

        /// <summary>
        /// 会员自 since 起订购该商品、尚未评论的订单行数 (大于 0 才可评论)
        /// </summary>
        public int GetSureComment(int productID, int userID, DateTime since)
        {
            // Counts this user's order lines for this product from since onward whose CommentState
            // is not Have, which is passed as its int value.
            return Convert.ToInt32(DbHelper.Scalar(
                "SELECT COUNT(*) FROM OrderDetail d INNER JOIN Orders o ON o.OrderID = d.OrderID "
                + "WHERE d.ProductID = @p0 AND o.OrderUser = @p1 AND o.OrderTime >= @p2 AND d.CommentState <> @p3",
                productID, userID, since, (int)Dalravik.DB.EnumUtils.CommentState.Have));
        }

        /// <summary>ProductFreeShipping rows matching the condition: product -> its lowest own delivery fee.</summary>
        private static Dictionary<int, decimal> FreeShippingFees(string condition, object area)
        {
            // MIN per product merges an all-area row and a province row into the lower fee, so
            // fees 10 and 0 give 0; GROUP BY keeps the keys unique for Add.
            Dictionary<int, decimal> fees = new Dictionary<int, decimal>();
            // condition is concatenated into the SQL, and area binds as @p0 inside it.
            foreach (DataRow row in DbHelper.GetTable("SELECT ProductID, MIN(DeliverFee) AS DeliverFee FROM ProductFreeShipping WHERE " + condition + " GROUP BY ProductID", area).Rows)
            {
                fees.Add(Convert.ToInt32(row["ProductID"]), Convert.ToDecimal(row["DeliverFee"]));
            }
            return fees;
        }
    }
}
