<%@ WebService Language="C#" CodeBehind="GroupBuyWebService.asmx.cs" Class="ElroVia.WebService.GroupBuyWebService" %>
