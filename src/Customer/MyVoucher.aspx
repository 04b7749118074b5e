<%@ Page Title="我的优惠券" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="MyVoucher.aspx.cs" Inherits="ElroVia.Customer.MyVoucher" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/myVoucher.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="7" /></div>
    <div class="member-main">
        <h2>我的优惠券</h2>
        <p>注册和参加活动获得的优惠券，会以邮件发送到您的邮箱；提交订单时填写优惠码即可使用。</p>
    </div>
</asp:Content>
