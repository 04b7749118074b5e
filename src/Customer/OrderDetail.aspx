<%@ Page Title="订单详情" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="OrderDetail.aspx.cs" Inherits="ElroVia.Customer.OrderDetail" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/saleflow.css" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="1" /></div>
    <div class="member-main" id="orderDetail">
        <% DataRow order = dsOrderDetail.Tables[0].Rows[0]; int paymentStatus = Convert.ToInt32(order["PaymentStatus"]); %>
        <h2>订单详情：<%= order["OrderID"] %></h2>
        <p>下单时间：<%= Convert.ToDateTime(order["OrderTime"]).ToString("yyyy-MM-dd HH:mm") %> 订单类型：<%= order["OrderTypeName"] %>
            订单状态：<span class="red14"><%= order["OrderStatusName"] %></span></p>
        <p>支付方式：<%= order["OrderPaymentTypeName"] %>（<%= paymentStatus == 1 ? "已付款" : paymentStatus == 2 ? "货到付款" : "未付款" %>）
            配送方式：<%= order["DeliverName"] %> 送货时间：<%= HttpUtility.HtmlEncode(order["RequestTime"]) %></p>
        <p>收货人：<%= HttpUtility.HtmlEncode(order["RealName"]) %> <%= HttpUtility.HtmlEncode(order["AreaName"]) %> <%= HttpUtility.HtmlEncode(order["Address"]) %>
            <%= HttpUtility.HtmlEncode(order["ZipCode"]) %> 电话：<%= HttpUtility.HtmlEncode(order["Telephone"]) %> 手机：<%= HttpUtility.HtmlEncode(order["Cellphone"]) %></p>
        <% if (order["InvoiceTypeName"] != DBNull.Value) { %><p>发票：<%= order["InvoiceTypeName"] %> <%= HttpUtility.HtmlEncode(order["InvoiceTitle"]) %></p><% } %>
        <% if (!string.IsNullOrEmpty(order["RequestContent"].ToString())) { %><p>备注：<%= HttpUtility.HtmlEncode(order["RequestContent"]) %></p><% } %>
        <table class="list" id="orderProducts">
            <tr><th>商品</th><th>数量</th><th>单价</th><th>小计</th></tr>
            <asp:Repeater ID="rptProductList" runat="server">
                <ItemTemplate>
                    <tr><td><%# GetProductName((DataRowView)Container.DataItem) %></td><td><%# Eval("Quantity") %></td><%# GetPromotionPrice((DataRowView)Container.DataItem) %></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <% foreach (var promotion in opList) { if (promotion.PromotionType > 1) { %>
        <p class="promotion"><%= promotion.PromotionType == 2 ? "组合商品优惠" : "建设银行卡优惠" %>：-￥<%= (promotion.PromotionAmount * promotion.PromotionQuantity).ToString("F2") %></p>
        <% } } %>
        <% if (!string.IsNullOrEmpty(order["PromotionCode"].ToString())) { %><p class="promotion">优惠券：<%= HttpUtility.HtmlEncode(order["PromotionCode"]) %></p><% } %>
        <p class="cart-total">订单金额：￥<%= Convert.ToDecimal(order["TotalAmount"]).ToString("F2") %> + 运费：￥<%= Convert.ToDecimal(order["DeliverAmount"]).ToString("F2") %>
            - 余额支付：￥<%= Convert.ToDecimal(order["UsedBalance"]).ToString("F2") %>
            应付金额：<span class="price">￥<%= Convert.ToDecimal(order["PayAmount"]).ToString("F2") %></span></p>
    </div>
</asp:Content>
