<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MidAutumn.aspx.cs" Inherits="ElroVia.Promotion.MidAutumn" %>
