<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Alipay_Notify.aspx.cs" Inherits="ElroVia.NetPay.Alipay_Notify" %>
<form id="form1" runat="server">
</form>
