<%@ Page Title="支付结果 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Product/Order.master" AutoEventWireup="true" CodeBehind="kqreturn.aspx.cs" Inherits="ElroVia.NetPay.kqreturn" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="payResult" class="order-step">
        <h2><%= Request.QueryString["msg"] == "sucess" ? "支付成功！" : Request.QueryString["msg"] == "noeng" ? "支付金额不足，订单未支付。" : "支付未成功。" %></h2>
        <p><a href="/Customer/OrderList.aspx">查看我的订单</a> | <a href="/Default.aspx">继续购物</a></p>
    </div>
</asp:Content>
