<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SPDB.aspx.cs" Inherits="ElroVia.Promotion.SPDB" %>
<form id="form1" runat="server">
    <input type="hidden" id="CookieName" runat="server" value="SPDB1350" />
    <input type="hidden" id="PageId" runat="server" value="1350" />
</form>
