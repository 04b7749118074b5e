<%@ WebService Language="C#" CodeBehind="AreasWebService.asmx.cs" Class="ElroVia.WebService.AreasWebService" %>
