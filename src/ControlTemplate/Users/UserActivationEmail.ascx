<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="UserActivationEmail.ascx.cs" Inherits="ElroVia.ControlTemplate.Users.UserActivationEmail" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<div style="width: 600px; margin: 0 auto; font-size: 14px; line-height: 24px; color: #413f40;">
    <p>尊敬的佳品汇会员<%= HttpUtility.HtmlEncode(MemberTicket.Current.UserName) %>：</p>
    <p>请点击下面的链接验证您的邮箱 <%= HttpUtility.HtmlEncode(MemberTicket.Current.Email) %>：<a href="<%= ActivationUrl %>" target="_blank">验证邮箱</a></p>
    <p>佳品汇网上超市</p>
</div>
