<%@ WebHandler Language="C#" CodeBehind="egou.ashx.cs" Class="ElroVia.CPS.egou" %>
