<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AddressAndDeliver.ascx.cs" Inherits="ElroVia.ControlTemplate.Order.AddressAndDeliver" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<div id="addressAndDeliver" data-address-id="<%= CurrentAddress == null ? 0 : CurrentAddress.UserAddressID %>">
    <asp:Repeater ID="rptAddressList" runat="server">
        <HeaderTemplate><ul class="address-list"></HeaderTemplate>
        <ItemTemplate>
            <li><label><input type="radio" name="addressID" value="<%# Eval("UserAddressID") %>"<%# CurrentAddress != null && CurrentAddress.UserAddressID == ((UserAddress)Container.DataItem).UserAddressID ? " checked=\"checked\"" : "" %> />
                <%# HttpUtility.HtmlEncode(Eval("RealName")) %> <%# HttpUtility.HtmlEncode(Eval("Address")) %></label></li>
        </ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <% if (CurrentAddress != null) { %><p><%= HttpUtility.HtmlEncode(CurrentAddressArea) %><%= HttpUtility.HtmlEncode(CurrentAddress.Address) %></p><% } %>
    <asp:Repeater ID="rptDeliver" runat="server">
        <ItemTemplate>
            <p><label><input type="radio" name="deliver" value="<%# Eval("DeliverID") %>" data-fee="<%# Convert.ToDecimal(Eval("DeliverFee")).ToString("F2") %>"<%# Container.ItemIndex == 0 ? " checked=\"checked\"" : "" %> /><%# Eval("DeliverName") %></label>
                运费：<span class="price">￥<%# Convert.ToDecimal(Eval("DeliverFee")).ToString("F2") %></span></p>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Panel ID="pnlNoDeliver" runat="server" Visible="false" CssClass="cart-error">对不起，该地区暂不支持配送，请选择其他收货地址。</asp:Panel>
</div>
