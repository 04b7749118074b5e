<%@ Page Title="邮箱验证" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="EmailVerifySucceed.aspx.cs" Inherits="ElroVia.Customer.EmailVerifySucceed" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefCommendRegister" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="cssRefChangepassword" runat="server" Src="~/Styles/changepassword.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/emailVerify.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="12" /></div>
    <div class="member-main">
        <h2>邮箱验证</h2>
        <% if (emailState) { %>
        <p class="notice" id="emailState">您的邮箱 <%= HttpUtility.HtmlEncode(MemberTicket.Current.Email) %> 已通过验证。</p>
        <% } else { %>
        <div class="member-form" id="activationForm">
            <p class="notice" id="emailState">您的邮箱 <%= HttpUtility.HtmlEncode(MemberTicket.Current.Email) %> 尚未验证。验证后可以用邮箱登录和找回密码。</p>
            <p><input type="button" id="btnSendActivation" class="btn" value="发送验证邮件" /><span class="tip" id="activationTip"></span></p>
        </div>
        <% } %>
    </div>
</asp:Content>
