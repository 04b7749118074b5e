<%@ WebService Language="C#" CodeBehind="UserInfoWebService.asmx.cs" Class="ElroVia.WebService.UserInfoWebService" %>
