<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CMBCSend.aspx.cs" Inherits="ElroVia.NetPay.CMBCSend" %>
