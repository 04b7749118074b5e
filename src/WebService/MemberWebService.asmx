<%@ WebService Language="C#" CodeBehind="MemberWebService.asmx.cs" Class="ElroVia.WebService.MemberWebService" %>
