<%@ WebHandler Language="C#" CodeBehind="LogOut.ashx.cs" Class="ElroVia.Logout" %>
