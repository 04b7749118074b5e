<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPSCommon.aspx.cs" Inherits="ElroVia.CPS.CPSCommon" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>ElroVia</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
