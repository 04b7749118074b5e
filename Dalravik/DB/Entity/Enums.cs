namespace Dalravik.DB.Entity
{
    /// <summary>Order status of a new order (column Order.OrderStatus; 1 = waiting to be processed).</summary>
    public enum OrderStatuses
    {
        WaitingProcess = 1
    }

    /// <summary>Order status of a new group purchase order (same column and value as OrderStatuses.WaitingProcess).</summary>
    public enum OrderStatus
    {
        Unconfirmed = 1
    }

    /// <summary>Column Order.OrderType.</summary>
    public enum OrderType
    {
        NormalOrder = 1,
        GroupPurchase = 2,
        RechargeOrder = 3
    }

    /// <summary>Column Order.PaymentStatus: 0 = waiting for payment, 2 = paid on delivery.</summary>
    public enum OrderPaymentStatus
    {
        WaitingPay = 0,
        Deliveried = 2
    }

    /// <summary>Column Order.DeliverStatus: 0 = not delivered yet.</summary>
    public enum OrderDeliverStatus
    {
        NotDelivery = 0
    }

    /// <summary>Order flags used by group purchase orders (same values as OrderPaymentStatus and OrderDeliverStatus).</summary>
    public static class OrderFlag
    {
        /// <summary>Column Order.PaymentStatus: 0 = not paid, 1 = paid.</summary>
        public enum PaymentFlag
        {
            UnPayment = 0,
            Payed = 1
        }

        /// <summary>Column Order.DeliverStatus: 0 = ready, not delivered yet.</summary>
        public enum DeliverFlag
        {
            Ready = 0
        }
    }

    /// <summary>Payment types (OrderPaymentType.OrderPaymentTypeID).</summary>
    public enum PayMentTypes
    {
        alipay = 11,
        ChinaCCB = 15
    }

    /// <summary>Column OrderPromotion.PromotionType (0 and 1 are the sale promotion's BuyNumType).</summary>
    public enum PromotionType
    {
        ProductGroup = 2
    }

    /// <summary>Column OrderPromotion.PromotionType for the CCB card discount.</summary>
    public enum PromotionTypes
    {
        CCBPromotionPrice = 3
    }

    /// <summary>The cookieType of CPSPartnerModule.WriteCPSCookie.</summary>
    public enum CpsCookieType
    {
        Business = 2
    }
}
