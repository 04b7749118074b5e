<%@ WebHandler Language="C#" CodeBehind="UserArea.ashx.cs" Class="ElroVia.Users.UserArea" %>
