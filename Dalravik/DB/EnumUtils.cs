namespace Dalravik.DB
{
    /// <summary>Enums of column values.</summary>
    public static class EnumUtils
    {
        /// <summary>Column Product.SaleType (3 = gift card, 4 = no cash on delivery).</summary>
        public enum SaleType
        {
            Normal = 1
        }

        /// <summary>Comment state of a bought product (1 = commented).</summary>
        public enum CommentState
        {
            Have = 1
        }
    }
}
