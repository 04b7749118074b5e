<%@ Page Title="提交订单 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Product/Order.master" AutoEventWireup="true" CodeBehind="SubmitOrder.aspx.cs" Inherits="ElroVia.Product.SubmitOrder" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="submitOrder" class="order-step">
        <h2>订单提交成功！</h2>
        <p>订单号：<span class="red14" id="orderID"><%= CurrentOrder.OrderID %></span>
            应付金额：<span class="price">￥<%= CurrentOrder.PayAmount.ToString("F2") %></span>
            支付方式：<span id="paymentType"><%= opt == null ? "" : HttpUtility.HtmlEncode(opt.OrderPaymentTypeName) %></span></p>
        <% if (opt != null && opt.OrderPaymentGroup == 1) { %>
        <p>您选择了货到付款，请在收货时付款。我们会尽快为您发货。</p>
        <% } else if (opt != null) { %>
        <p>请在<%= PayTime %>小时内完成支付，否则订单将被取消。</p>
        <p><input type="submit" id="btnPay" value="立即支付" /></p>
        <% } %>
        <% if (opt != null && opt.OrderPaymentGroup == 3) { %>
        <input type="hidden" name="inputCharset" value="1" />
        <input type="hidden" name="pageUrl" value="" />
        <input type="hidden" name="bgUrl" value="<%= System.Configuration.ConfigurationManager.AppSettings["kqreceive"] %>" />
        <input type="hidden" name="version" value="v2.0" />
        <input type="hidden" name="language" value="1" />
        <input type="hidden" name="signType" value="1" />
        <input type="hidden" name="merchantAcctId" value="YOUR_99BILL_MERCHANT_ACCOUNT_ID" />
        <input type="hidden" name="payerName" value="<%= HttpUtility.HtmlAttributeEncode(Dalravik.Framework.Member.MemberTicket.Current.UserName) %>" />
        <input type="hidden" name="payerContactType" value="1" />
        <input type="hidden" name="payerContact" value="<%= HttpUtility.HtmlAttributeEncode(Dalravik.Framework.Member.MemberTicket.Current.Email) %>" />
        <input type="hidden" name="orderId" value="<%= CurrentOrder.OrderID %>" />
        <input type="hidden" name="orderAmount" value="<%= (CurrentOrder.PayAmount * 100).ToString("F0") %>" />
        <input type="hidden" name="orderTime" value="<%= CurrentOrder.OrderTime.ToString("yyyyMMddHHmmss") %>" />
        <input type="hidden" name="productName" value="优选网上超市(www.shop.example)订单<%= CurrentOrder.OrderID %>" />
        <input type="hidden" name="productNum" value="1" />
        <input type="hidden" name="productId" value="<%= CurrentOrder.OrderID %>" />
        <input type="hidden" name="productDesc" value="" />
        <input type="hidden" name="ext1" value="" />
        <input type="hidden" name="ext2" value="" />
        <input type="hidden" name="payType" value="<%= kqpayType %>" />
        <input type="hidden" name="bankId" value="<%= bankid %>" />
        <input type="hidden" name="redoFlag" value="0" />
        <input type="hidden" name="pid" value="" />
        <input type="hidden" name="signMsg" value="<%= signMsg %>" />
        <% } %>
        <p><a href="/Customer/OrderDetail.aspx?oid=<%= CurrentOrder.OrderID %>">查看订单详情</a> | <a href="/Default.aspx">继续购物</a></p>
    </div>
</asp:Content>
