<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="APIReturn.aspx.cs" Inherits="ElroVia.NetPay.APIReturn" %>
