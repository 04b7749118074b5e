<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CPSRegisterEmail.ascx.cs" Inherits="ElroVia.ControlTemplate.Users.CPSRegisterEmail" %>
<div style="width: 600px; margin: 0 auto; font-size: 14px; line-height: 24px; color: #413f40;">
    <p>尊敬的佳品汇会员<%= HttpUtility.HtmlEncode(UserName) %>：</p>
    <p>感谢您注册佳品汇网上超市！我们送您一张<%= Amount.ToString("0.00") %>元的优惠券，优惠码：<strong><%= HttpUtility.HtmlEncode(Code) %></strong>，<%= Date %>天内下单时使用有效。</p>
    <p>请点击下面的链接验证您的邮箱：<a href="<%= ActivationUrl %>" target="_blank">验证邮箱</a></p>
    <p>佳品汇网上超市</p>
</div>
