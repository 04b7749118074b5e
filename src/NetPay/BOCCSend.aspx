<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BOCCSend.aspx.cs" Inherits="ElroVia.NetPay.BOCCSend" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>正在转到银行支付页面...</title>
</head>
<body>
    <p>正在转到银行支付页面，请稍候...</p>
    <%= PostForm %>
</body>
</html>
