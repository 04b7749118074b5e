<%@ WebHandler Language="C#" CodeBehind="DalravikConfig.ashx.cs" Class="ElroVia.FwkJs.DalravikConfig" %>
