<%@ Page Title="会员中心" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ElroVia.Customer.Default" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefDefault" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" /></div>
    <div class="member-main">
        <h2>欢迎您，<%= HttpUtility.HtmlEncode(MemberTicket.Current.UserName) %></h2>
        <p>您有 <span class="red14" id="orderTotal"><%= orderTotal %></span> 个待处理的订单。</p>
        <h3>最近的订单 <a class="more" href="/Customer/OrderList.aspx">全部订单</a></h3>
        <table class="list" id="orderList">
            <tr><th>订单号</th><th>下单时间</th><th>订单金额</th><th>付款状态</th></tr>
            <asp:Repeater ID="rptOrderList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><a href="/Customer/OrderDetail.aspx?oid=<%# Eval("OrderID") %>"><%# Eval("OrderID") %></a></td>
                        <td><%# Eval("OrderTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td>￥<%# (Convert.ToDecimal(Eval("TotalAmount")) + Convert.ToDecimal(Eval("DeliverAmount"))).ToString("0.00") %></td>
                        <td><%# Convert.ToInt32(Eval("PaymentStatus")) == 0 ? "未付款" : "已付款" %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <h3>我的收藏 <a class="more" href="/Customer/WishList.aspx">全部收藏</a></h3>
        <ul class="products" id="favoriteList">
            <asp:Repeater ID="rptFavorites" runat="server">
                <ItemTemplate>
                    <li><a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>"><img src="<%# ProductPicture.GetPicturePath(Convert.ToInt32(Eval("ProductID")), "1", ProductPicture.Size125(), Eval("Size125")) %>" alt="" /><br /><%# Eval("ProductName") %></a><br /><span class="price">￥<%# Eval("SalePrice", "{0:0.00}") %></span></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
    </div>
</asp:Content>
