<%@ Page Title="邮箱验证" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="UserActivation.aspx.cs" Inherits="ElroVia.Users.UserActivation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefCommendRegister" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="getPassword" runat="server" Src="~/Scripts/getPassword.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <h2>邮箱验证</h2>
        <% if (result) { %>
        <p class="notice" id="activationResult">恭喜您，邮箱验证成功！<a href="/Customer/Default.aspx">进入会员中心</a></p>
        <% } else { %>
        <p class="notice" id="activationResult">验证链接无效，邮箱验证失败。<a href="/Customer/EmailVerifySucceed.aspx">重新发送验证邮件</a></p>
        <% } %>
    </div>
</asp:Content>
