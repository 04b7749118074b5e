<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AddressEditor.ascx.cs" Inherits="ElroVia.ControlTemplate.Order.AddressEditor" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<div id="addressEditor">
    <asp:Repeater ID="rptAddressList" runat="server">
        <HeaderTemplate><ul class="address-list"></HeaderTemplate>
        <ItemTemplate>
            <li><label><input type="radio" name="addressID" value="<%# Eval("UserAddressID") %>"<%# CurrentAddress != null && CurrentAddress.UserAddressID == ((UserAddress)Container.DataItem).UserAddressID ? " checked=\"checked\"" : "" %> />
                <%# HttpUtility.HtmlEncode(Eval("RealName")) %> <%# HttpUtility.HtmlEncode(Eval("Address")) %></label></li>
        </ItemTemplate>
        <FooterTemplate><li><label><input type="radio" name="addressID" value="0" />使用新地址</label></li></ul></FooterTemplate>
    </asp:Repeater>
    <% UserAddress address = CurrentAddress ?? new UserAddress(); %>
    <div id="addressForm" data-id="<%= address.UserAddressID %>" data-area="<%= address.AreaID %>">
        <p><label for="addressTitle">地址名称：</label><input type="text" id="addressTitle" maxlength="50" value="<%= HttpUtility.HtmlAttributeEncode(address.AddressTitle) %>" /></p>
        <p><label for="realName">收货人：</label><input type="text" id="realName" maxlength="50" value="<%= HttpUtility.HtmlAttributeEncode(address.RealName) %>" /></p>
        <p><label>所在地区：</label><select id="province"></select> <select id="city"></select> <select id="district"></select></p>
        <p><label for="address">详细地址：</label><input type="text" id="address" maxlength="200" value="<%= HttpUtility.HtmlAttributeEncode(address.Address) %>" /></p>
        <p><label for="zipCode">邮编：</label><input type="text" id="zipCode" maxlength="10" value="<%= HttpUtility.HtmlAttributeEncode(address.ZipCode) %>" /></p>
        <p><label for="telephone">电话：</label><input type="text" id="telephone" maxlength="30" value="<%= HttpUtility.HtmlAttributeEncode(address.Telephone) %>" /></p>
        <p><label for="cellphone">手机：</label><input type="text" id="cellphone" maxlength="30" value="<%= HttpUtility.HtmlAttributeEncode(address.Cellphone) %>" /></p>
        <p><label for="email">邮箱：</label><input type="text" id="email" maxlength="100" value="<%= HttpUtility.HtmlAttributeEncode(address.Email) %>" /></p>
        <p><label></label><input type="button" id="btnSaveAddress" value="保存收货地址" /> <span class="tip" id="addressTip"></span></p>
    </div>
</div>
