<%@ Page Title="支付结果 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Product/Order.master" AutoEventWireup="true" CodeBehind="YeeReceive.aspx.cs" Inherits="ElroVia.NetPay.YeepayReceive" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="payResult" class="order-step">
        <h2><%= HttpUtility.HtmlEncode(DealWithMessage) %></h2>
        <% if (PayResult) { %>
        <p>订单号：<span class="red14"><%= HttpUtility.HtmlEncode(OrderId) %></span> 支付金额：<span class="price">￥<%= HttpUtility.HtmlEncode(PayAmount) %></span></p>
        <p><a href="/Customer/OrderDetail.aspx?oid=<%= HttpUtility.UrlEncode(OrderId) %>">查看订单详情</a> | <a href="/Default.aspx">继续购物</a></p>
        <% } %>
    </div>
</asp:Content>
