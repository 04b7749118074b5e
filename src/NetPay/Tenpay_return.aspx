<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Tenpay_return.aspx.cs" Inherits="ElroVia.NetPay.Tenpay_return" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>财付通支付结果</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
