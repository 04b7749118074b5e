<%@ WebService Language="C#" CodeBehind="ShopCartWebService.asmx.cs" Class="ElroVia.WebService.ShopCartWebService" %>
