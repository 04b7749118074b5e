using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class OrderModule : BizModule
    {
        public int CreateOrder(Order order, IList<OrderDetail> orderDetails, IList<OrderPromotion> orderPromotions, Invoice invoice, string promotionCode)
        {
            throw new NotImplementedException();
        }

        public int CreateGpasOrder(int groupPurchaseID, Order order, IList<OrderDetail> orderDetails, string voucherCode)
        {
            throw new NotImplementedException();
        }

        public void CreateOrderPromotion(int orderID, IList<OrderPromotion> orderPromotions)
        {
            throw new NotImplementedException();
        }

        public void InsertRechargeOrder(int orderID, string collPhone)
        {
            throw new NotImplementedException();
        }

        public int CancelOrder(int orderID)
        {
            throw new NotImplementedException();
        }

        public Order GetOrder(int orderID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetOrderDetail(int orderID)
        {
            throw new NotImplementedException();
        }

        public IList<OrderPromotion> GetOrderPromotion(int orderID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserOrder(int userID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserOrder(int userID, int top)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserOrder(int userID, string productName)
        {
            throw new NotImplementedException();
        }

        public bool CheckOrderPromotion(int orderID)
        {
            throw new NotImplementedException();
        }

        public void UpdatePaymentStatus(int orderID, DateTime paidTime)
        {
            throw new NotImplementedException();
        }

        public int UpdateCommentStatus(int commentState, int productID, int userID, DateTime startTime)
        {
            throw new NotImplementedException();
        }

        public IList<OrderPaymentType> GetPaymentType()
        {
            throw new NotImplementedException();
        }

        public OrderPaymentType GetPaymentTypeInfo(byte paymentType)
        {
            throw new NotImplementedException();
        }

        public DataTable GetInvoiceType()
        {
            throw new NotImplementedException();
        }

        public IList<PromotionAction> GetPromotionAction()
        {
            return DbHelper.List<PromotionAction>(
                "SELECT PromotionActionID, CategoryID, ActionMark, ProductInd, AllowAmount, SaleAmount FROM PromotionAction WHERE StartDate <= NOW() AND EndDate >= NOW()");
        }

        public PromotionCode GetPromotionCode(string code)
        {
            throw new NotImplementedException();
        }

        public bool ValidPromotionCode(string codeValue, int userID)
        {
            throw new NotImplementedException();
        }

        public int ValidPromotionNumber(string code)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDeliveryAddressFee(int userAddressID, decimal totalAmount, decimal totalWeight)
        {
            throw new NotImplementedException();
        }

        public decimal GetDeliveryAddressFee(int userAddressID, byte deliverID, decimal totalAmount, decimal totalWeight)
        {
            throw new NotImplementedException();
        }

        public decimal GetDeliveryAreaFee(string areaName, int deliverID, decimal totalAmount, decimal totalWeight, decimal minPayment)
        {
            throw new NotImplementedException();
        }
    }
}
