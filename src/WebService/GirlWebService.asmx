<%@ WebService Language="C#" CodeBehind="GirlWebService.asmx.cs" Class="ElroVia.WebService.GirlWebService" %>
