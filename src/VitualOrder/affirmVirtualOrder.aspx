<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="affirmVirtualOrder.aspx.cs" Inherits="ElroVia.VitualOrder.affirmVirtualOrder" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>确认充值</title>
</head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
