<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AddressView.ascx.cs" Inherits="ElroVia.ControlTemplate.Order.AddressView" %>
<div id="addressView" data-address-id="<%= CurrentAddress.UserAddressID %>" data-area-root="<%= CurrentAddressAreaRoot %>">
    <p><b><%= HttpUtility.HtmlEncode(CurrentAddress.RealName) %></b> <%= HttpUtility.HtmlEncode(CurrentAddressArea) %><%= HttpUtility.HtmlEncode(CurrentAddress.Address) %> <%= HttpUtility.HtmlEncode(CurrentAddress.ZipCode) %></p>
    <p>电话：<%= HttpUtility.HtmlEncode(CurrentAddress.Telephone) %> 手机：<%= HttpUtility.HtmlEncode(CurrentAddress.Cellphone) %> 邮箱：<%= HttpUtility.HtmlEncode(CurrentAddress.Email) %></p>
    <p><a href="#" id="btnEditAddress">修改或选择其他地址</a></p>
</div>
