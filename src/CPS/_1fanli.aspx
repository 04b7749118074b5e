<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_1fanli.aspx.cs" Inherits="ElroVia.CPS._1fanli" %>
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
