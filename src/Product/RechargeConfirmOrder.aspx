<%@ Page Title="确认充值订单 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Product/Order.master" AutoEventWireup="true" CodeBehind="RechargeConfirmOrder.aspx.cs" Inherits="ElroVia.Product.RechargeConfirmOrder" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="HtmlResource2" runat="server" Src="~/Scripts/rechargeOrder.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <% if (Product != null) { %>
    <div id="rechargeOrder" class="order-step" data-product-id="<%= Product.ProductID %>" data-phone="<%= HttpUtility.HtmlAttributeEncode(CollPhone) %>">
        <h3>充值信息</h3>
        <table class="cart">
            <tr><th>商品</th><th>面值</th><th>充值号码</th><th>价格</th></tr>
            <tr><td><%= HttpUtility.HtmlEncode(Product.ProductName) %></td><td><%= ProductID %>元</td><td id="collPhone"><%= HttpUtility.HtmlEncode(CollPhone) %></td><td class="price">￥<%= Product.SalePrice.ToString("F2") %></td></tr>
        </table>
        <h3>支付方式</h3>
        <div id="paymentTypes" class="order-box">
            <asp:Repeater ID="rptPaymentType" runat="server">
                <ItemTemplate><label><input type="radio" name="paymentType" value="<%# Eval("OrderPaymentTypeID") %>" /><%# Eval("OrderPaymentTypeName") %></label> </ItemTemplate>
            </asp:Repeater>
        </div>
        <div class="order-box">备注：<input type="text" id="requestContent" maxlength="200" /></div>
        <div class="cart-total">
            商品金额：￥<%= Product.SalePrice.ToString("F2") %> + 运费：￥<%= DefaultDeliverFee.ToString("F2") %><br />
            应付金额：<span class="price">￥<%= (Product.SalePrice + DefaultDeliverFee).ToString("F2") %></span>
        </div>
        <div class="cart-actions"><a href="#" class="checkout" id="btnRechargeOrder">提交订单</a></div>
    </div>
    <% } %>
</asp:Content>
