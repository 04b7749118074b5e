<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ValiCode.aspx.cs" Inherits="ElroVia.ValiCode" %>
