<%@ WebService Language="C#" CodeBehind="SecKillWebService.asmx.cs" Class="ElroVia.WebService.SecKillWebService" %>
