<%@ WebService Language="C#" CodeBehind="ProductWebService.asmx.cs" Class="ElroVia.WebService.ProductWebService" %>
