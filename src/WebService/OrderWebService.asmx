<%@ WebService Language="C#" CodeBehind="OrderWebService.asmx.cs" Class="ElroVia.WebService.OrderWebService" %>
