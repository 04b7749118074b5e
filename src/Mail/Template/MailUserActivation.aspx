<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MailUserActivation.aspx.cs" Inherits="ElroVia.Mail.Template.MailUserActivation" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>佳品汇网上超市：验证您的邮箱</title>
</head>
<body>
    <div style="width: 600px; margin: 0 auto; font-size: 14px; line-height: 24px; color: #413f40;">
        <p>尊敬的佳品汇会员<%= HttpUtility.HtmlEncode(UserName) %>：</p>
        <p>请点击下面的链接验证您的邮箱 <%= HttpUtility.HtmlEncode(Email) %>：<a href="<%= ActivationUrl %>" target="_blank">验证邮箱</a></p>
        <p>如果您没有申请验证邮箱，请忽略本邮件。</p>
        <p>佳品汇网上超市</p>
    </div>
</body>
</html>
