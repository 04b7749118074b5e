<%@ Page Title="资料保存成功" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="RegisterSaveSuccess.aspx.cs" Inherits="ElroVia.Customer.RegisterSaveSuccess" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefRegisterSaveSuccess" runat="server" Src="~/Styles/member.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <p class="notice">您的资料已保存成功！<a href="/">开始购物</a> | <a href="/Customer/Default.aspx">进入会员中心</a></p>
    </div>
</asp:Content>
