<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="APIReturnTest.aspx.cs" Inherits="ElroVia.NetPay.APIReturnTest" %>
