<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="ElroVia.Error" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>出错了 - ElroVia</title>
    <dal:HtmlResource ID="cssRefNoticeCss" runat="server" Src="~/Styles/site.css" />
</head>
<body>
    <div class="notice">
        <h2>ElroVia</h2>
        <asp:PlaceHolder ID="phGenError" runat="server">
            <p>对不起，系统出现错误，请稍后再试。</p>
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="phBeanError" runat="server" Visible="false">
            <p><asp:Label ID="lblError" runat="server" /></p>
        </asp:PlaceHolder>
        <p><a href="/">返回首页</a></p>
    </div>
</body>
</html>
