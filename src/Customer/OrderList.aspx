<%@ Page Title="我的订单" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="OrderList.aspx.cs" Inherits="ElroVia.Customer.OrderList" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/saleflow.css" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
    <dal:HtmlResource ID="HtmlResource2" runat="server" Src="~/Scripts/orderList.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="1" /></div>
    <div class="member-main">
        <h2>我的订单</h2>
        <p><a href="/Customer/OrderList.aspx">最近三个月的订单</a> | <a href="/Customer/OrderList.aspx?Type=0">全部订单</a>
            <input type="text" id="orderSearch" /> <input type="button" id="btnSearchName" value="按商品名查询" /> <input type="button" id="btnSearchID" value="按订单号查询" /></p>
        <table class="list" id="orderList">
            <tr><th>订单号</th><th>下单时间</th><th>订单金额</th><th>应付金额</th><th>订单类型</th><th>订单状态</th><th>付款状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptOrderList" runat="server">
                <ItemTemplate>
                    <tr data-order-id="<%# Eval("OrderID") %>">
                        <td><a href="/Customer/OrderDetail.aspx?oid=<%# Eval("OrderID") %>"><%# Eval("OrderID") %></a></td>
                        <td><%# Eval("OrderTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td>￥<%# Eval("TotalAmount", "{0:F2}") %></td>
                        <td>￥<%# Eval("PayAmount", "{0:F2}") %></td>
                        <td><%# Eval("OrderTypeName") %></td>
                        <td class="status"><%# Eval("OrderStatusName") %></td>
                        <td><%# Convert.ToInt32(Eval("PaymentStatus")) == 1 ? "已付款" : Convert.ToInt32(Eval("PaymentStatus")) == 2 ? "货到付款" : "未付款" %></td>
                        <td><%# Convert.ToInt32(Eval("OrderStatus")) == 1 && Convert.ToInt32(Eval("PaymentStatus")) == 0 ? "<a href=\"/Product/SubmitOrder.aspx?id=" + Eval("OrderID") + "\">去付款</a> " : "" %>
                            <%# Convert.ToInt32(Eval("OrderStatus")) == 1 && Convert.ToInt32(Eval("PaymentStatus")) != 1 ? "<a href=\"#\" class=\"cancelOrder\">取消订单</a>" : "" %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p class="pager">共 <%= Total %> 个订单
            <% int pageCount = (Total + pageSize - 1) / pageSize; for (int i = 1; i <= pageCount; i++) {
                   string link = "?pageID=" + i;
                   foreach (string key in Request.QueryString.AllKeys) { if (key != null && key != "pageID") link += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(Request.QueryString[key]); } %>
            <% if (i == pageID) { %><b><%= i %></b><% } else { %><a href="<%= HttpUtility.HtmlAttributeEncode(link) %>"><%= i %></a><% } %>
            <% } %>
        </p>
    </div>
</asp:Content>
