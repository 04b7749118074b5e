<%@ Page Title="收货地址" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ShippingInfo.aspx.cs" Inherits="ElroVia.Customer.ShippingInfo" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefShippingInfo" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefReadAreas" runat="server" Src="~/Scripts/readAreas.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="10" /></div>
    <div class="member-main">
        <h2>收货地址</h2>
        <table class="list" id="addressList">
            <tr><th>收货人</th><th>地区</th><th>地址</th><th>电话/手机</th><th>操作</th></tr>
            <% DataTable addresses = GetUserAddress(); if (addresses != null) { foreach (DataRow row in addresses.Rows) { %>
            <tr data-id="<%= row["UserAddressID"] %>" data-title="<%= HttpUtility.HtmlAttributeEncode(row["AddressTitle"].ToString()) %>" data-name="<%= HttpUtility.HtmlAttributeEncode(row["RealName"].ToString()) %>"
                data-area="<%= row["AreaID"] %>" data-address="<%= HttpUtility.HtmlAttributeEncode(row["Address"].ToString()) %>" data-zip="<%= HttpUtility.HtmlAttributeEncode(row["ZipCode"].ToString()) %>"
                data-tel="<%= HttpUtility.HtmlAttributeEncode(row["Telephone"].ToString()) %>" data-mobile="<%= HttpUtility.HtmlAttributeEncode(row["Cellphone"].ToString()) %>"
                data-email="<%= HttpUtility.HtmlAttributeEncode(row["Email"].ToString()) %>" data-default="<%= Convert.ToBoolean(row["IsDefault"]) ? "1" : "0" %>">
                <td><%= HttpUtility.HtmlEncode(row["RealName"]) %><%= Convert.ToBoolean(row["IsDefault"]) ? " <span class=\"red14\">[默认]</span>" : "" %></td>
                <td><%= HttpUtility.HtmlEncode(row["AreaName"]) %></td>
                <td><%= HttpUtility.HtmlEncode(row["Address"]) %> <%= HttpUtility.HtmlEncode(row["ZipCode"]) %></td>
                <td><%= HttpUtility.HtmlEncode(row["Telephone"]) %> <%= HttpUtility.HtmlEncode(row["Cellphone"]) %></td>
                <td><a href="#addressForm" class="editAddress">修改</a> | <a href="#" class="deleteAddress">删除</a></td>
            </tr>
            <% } } %>
        </table>
        <h3 id="addressFormTitle">新增收货地址</h3>
        <div class="member-form" id="addressForm" data-id="0">
            <p><label for="addressTitle">地址名称：</label><input type="text" id="addressTitle" maxlength="50" placeholder="如：家、公司" /></p>
            <p><label for="realName">收货人：</label><input type="text" id="realName" maxlength="50" /></p>
            <p><label>所在地区：</label><select id="province"></select> <select id="city"></select> <select id="district"></select></p>
            <p><label for="address">详细地址：</label><input type="text" id="address" class="long" maxlength="200" /></p>
            <p><label for="zipCode">邮编：</label><input type="text" id="zipCode" maxlength="10" /></p>
            <p><label for="telephone">电话：</label><input type="text" id="telephone" maxlength="30" /></p>
            <p><label for="cellphone">手机：</label><input type="text" id="cellphone" maxlength="30" /></p>
            <p><label for="email">邮箱：</label><input type="text" id="email" maxlength="100" /></p>
            <p><label></label><label class="inline"><input type="checkbox" id="isDefault" />设为默认收货地址</label></p>
            <p><label></label><input type="button" id="btnSaveAddress" class="btn" value="保存地址" /> <input type="button" id="btnNewAddress" class="btn" value="新增地址" /><span class="tip" id="addressTip"></span></p>
        </div>
    </div>
</asp:Content>
