<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VitualOrderList.aspx.cs" Inherits="ElroVia.VitualOrder.VitualOrderList" %>
<form id="form1" runat="server"></form>
