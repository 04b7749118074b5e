<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YeepaySend.aspx.cs" Inherits="ElroVia.NetPay.YeepaySend" %>
