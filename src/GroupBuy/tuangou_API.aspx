<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tuangou_API.aspx.cs" Inherits="ElroVia.GroupBuy.tuangou_API" %>
<form id="form1" runat="server"></form>
