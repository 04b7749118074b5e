<%@ Page Title="到货通知" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ProductNotify.aspx.cs" Inherits="ElroVia.Customer.ProductNotify" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/productNotify.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="3" /></div>
    <div class="member-main">
        <h2>到货通知</h2>
        <p>您登记了到货通知的商品到货后，我们会发邮件通知您。</p>
    </div>
</asp:Content>
