<%@ Page Title="购物车 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Detail.aspx.cs" Inherits="ElroVia.Product.ShoppingCart" %>
<%@ Register Src="~/ControlTemplate/ShopCart/ShopCartDetail.ascx" TagPrefix="uc" TagName="ShopCartDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2 class="cart-title">我的购物车</h2>
    <% if (!string.IsNullOrEmpty(BeanException)) { %>
    <div class="cart-error">
        <p><%= Server.HtmlEncode(BeanException) %></p>
        <p><a href="<%= Server.HtmlEncode(BackUrl) %>">返回</a></p>
    </div>
    <% } %>
    <uc:ShopCartDetail ID="ShopCartDetail1" runat="server" />
</asp:Content>
