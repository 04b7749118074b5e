<%@ WebService Language="C#" CodeBehind="VirtualOrderWebService.asmx.cs" Class="ElroVia.WebService.VirtualOrderWebService" %>
