<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdEntrance.aspx.cs" Inherits="ElroVia.Market.AdEntrance" %>
