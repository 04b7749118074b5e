/*
 * Script-callable endpoints for product pages. They list products in the same category, add
 * feedback and comments, check whether a member bought a product, and add or remove favorites.
 * Methods that act for a member take the user from MemberTicket.Current, while ValidateIsBuy uses
 * the userID it is given.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using Dalravik.Framework.BizModule;
using Dalravik.WebUI;
using Dalravik.Framework.Member;

namespace ElroVia.WebService
{
    /// <summary>
    /// ProductWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class ProductWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// 获取相同分类的下的商品
        /// </summary>
        /// <param name="categoryID">分类编号</param>
        /// <param name="size">数量</param>
        /// <param name="productID">商品编号</param>
        [WebMethod]
        public object GetSameCategoryProduct(int categoryID, int size, int productID)
        {
            var _module = BizModule.CreateModule<ProductModule>();
            // Projects each product to camelCase fields for script clients and adds an image path
            // built through ProductPicture with Size80.
            var pList = from p in _module.GetSameCategoryProduct(categoryID, size, productID)
                        select new
                        {
                            productID=p.ProductID,
                            productName=p.ProductName,
                            productDesc=p.ProductDesc,
                            marketPrice=p.MarketPrice,
                            salePrice=p.SalePrice,
                            imgPath = ProductPicture.GetPicturePath(p.ProductID, "1", ProductPicture.Size80(), p.Size80)
                        };

            // Wrapping gives the caller an object with one pList property rather than a bare list.
            return new{pList};
        }

        /// <summary>
        /// 添加商品反馈
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="userMail"></param>
        /// <param name="nickName"></param>
        /// <param name="content"></param>
        [WebMethod]
        public int AddProductFeedBack(int productID, string userMail, string nickName, string content)
        {
            var _module = BizModule.CreateModule<ProductCommentModule>();
            // The current member ticket supplies the user ID; the other values pass through
            // unchanged.
            int userID = MemberTicket.Current.UserID;
            return _module.AddProductFeedBack(productID, userID, userMail, nickName, content);
        }

        /// <summary>
        /// 添加评论
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="rankRate"></param>
        /// <param name="CommentTitle"></param>
        /// <param name="CommentContent"></param>
        [WebMethod]
        public int AddProductComment(int productID, int rankRate, string CommentTitle, string CommentContent,int UserID,string UserName,int ReplyID)
        {
            // The UserID and UserName arguments are not read; the comment's author comes from the
            // member ticket.
            var _module = BizModule.CreateModule<ProductCommentModule>();
            var _comment = new Dalravik.DB.Entity.ProductComment();
            _comment.ProductID=productID;
            // Convert.ToByte throws OverflowException for a rankRate outside 0 to 255.
            _comment.RankRate = Convert.ToByte(rankRate); 
            _comment.ReplyID = ReplyID;           
            _comment.UserID = MemberTicket.Current.UserID;
            _comment.CommentTitle = CommentTitle;
            _comment.CommentContent = CommentContent;
            _comment.UserName = MemberTicket.Current.UserName;
            int count = _module.AddProductComment(_comment);
            var _order = BizModule.CreateModule<OrderModule>();
            // Multiplying makes the result zero when either step reports zero: 1 × 1 is 1, and 1 ×
            // 0 is 0. The status update covers purchases from the last month.
            count = count * _order.UpdateCommentStatus((int)Dalravik.DB.EnumUtils.CommentState.Have, productID, _comment.UserID, DateTime.Now.AddMonths(-1));
            return count;
        }

        /// <summary>
        /// 会否完成购买 用于添加评论判断
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="userID"></param>
        [WebMethod]
        public int ValidateIsBuy(int productID, int userID)
        {
            var _module = BizModule.CreateModule<ProductModule>();
            // Looks back one month from now, the same window the comment status update uses.
            return _module.GetSureComment(productID,userID, DateTime.Now.AddMonths(-1)); 
        }


        /// <summary>
        /// 添加收藏
        /// </summary>
        /// <param name="productID"></param>
        [WebMethod]
        public int AddFavorites(int productID)
        {
            // The favorite is always recorded for the current member, never for a caller-supplied
            // user.
            int userID=MemberTicket.Current.UserID;
            var _module=BizModule.CreateModule<Dalravik.Framework.BizModule.FavoritesModule>();
            return _module.AddFavorites(userID, productID);
        }

        /// <summary>
        /// 删除收藏
        /// </summary>
        /// <param name="productIDs">productIDs</param>
        [WebMethod]
        public int DeleteFavorites(string productIDs)
        {
            // Returns the sum of rows reported deleted; for "3,5", two deletions run.
            int count = 0;
            int userID = MemberTicket.Current.UserID;
            var _productIds=productIDs.Split(',');
            var _module=BizModule.CreateModule<Dalravik.Framework.BizModule.FavoritesModule>();
            for (int i = 0; i < _productIds.Length;i++ )
            {
                // int.Parse throws on an empty or non-numeric entry, as in "3,,5", and deletions
                // already done stay done.
                count += _module.DelFavorites(userID, int.Parse(_productIds[i]));
            }
            return count;        
        }
    }
}
