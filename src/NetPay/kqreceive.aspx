<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="kqreceive.aspx.cs" Inherits="ElroVia.NetPay.kqreceive" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>kqreceive</title>
</head>
<body>
<result><%= rtnOk %></result><redirecturl><%= rtnUrl %></redirecturl>
</body>
</html>
