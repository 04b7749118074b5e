<%@ Page Title="退换货申请" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="RMARequest.aspx.cs" Inherits="ElroVia.Customer.RMARequest" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/rmaRequest.js" />
    <dal:HtmlResource ID="HtmlResource2" runat="server" Src="~/Scripts/rmaRequest2.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="8" /></div>
    <div class="member-main">
        <h2>退换货申请</h2>
        <p>收货后7天内，商品有质量问题或与订单不符，可以申请退换货。请联系客服（cs@shop.example），注明订单号和退换原因。</p>
        <p><a href="/Customer/OrderList.aspx">查看我的订单</a></p>
    </div>
</asp:Content>
