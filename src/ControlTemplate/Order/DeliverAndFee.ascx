<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DeliverAndFee.ascx.cs" Inherits="ElroVia.ControlTemplate.Order.DeliverAndFee" %>
<div id="deliverList">
    <asp:Repeater ID="rptDeliver" runat="server">
        <ItemTemplate>
            <p><label><input type="radio" name="deliver" value="<%# Eval("DeliverID") %>" data-fee="<%# Convert.ToDecimal(Eval("DeliverFee")).ToString("F2") %>"<%# Container.ItemIndex == 0 ? " checked=\"checked\"" : "" %> /><%# Eval("DeliverName") %></label>
                运费：<span class="price">￥<%# Convert.ToDecimal(Eval("DeliverFee")).ToString("F2") %></span> <span class="gray2"><%# Eval("DeliverDesc") %></span></p>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Panel ID="pnlNoDeliver" runat="server" CssClass="cart-error">对不起，该地区暂不支持配送，请选择其他收货地址。</asp:Panel>
</div>
