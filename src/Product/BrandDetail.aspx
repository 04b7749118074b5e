<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="BrandDetail.aspx.cs" Inherits="ElroVia.Product.BrandDetail" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="cssProductList" runat="server" Src="~/Styles/productlist.css" />
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box" id="brandCategory">
            <h3><%= brandName %></h3>
            <ul>
                <li><a href="<%= GetLinkURL("cid", "0") %>">全部分类</a></li>
                <asp:Repeater ID="rptCategory" runat="server">
                    <ItemTemplate><li><a href="<%# GetLinkURL("cid", Eval("CategoryID").ToString()) %>"><%# Eval("CategoryName") %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
    </div>
    <div class="col-wide">
        <div class="box filter">
            排序：<a href="<%= GetLinkURL("sort", "10") %>">默认</a>
            <a href="<%= GetLinkURL("sort", "20") %>">价格从低到高</a>
            <a href="<%= GetLinkURL("sort", "21") %>">价格从高到低</a>
            <a href="<%= GetLinkURL("sort", "31") %>">最新上架</a>
            <span class="count">共 <%= Total %> 个商品</span>
        </div>
        <ul class="products" id="productList">
            <asp:Repeater ID="rptBrandList" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>" title="<%# Eval("ProductDesc") %>">
                            <img src="<%# ProductPicture.GetPicturePath((int)Eval("ProductID"), "1", ProductPicture.Size125(), Eval("Size125")) %>" alt="<%# Eval("ProductName") %>" /><br />
                            <%# Eval("ProductName") %></a><br />
                        <span class="price">￥<%# Eval("SalePrice") %></span>
                        <span class="marketprice">￥<%# Eval("MarketPrice") %></span>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div class="clear"></div>
        <div class="pager"><%= ProductPicture.HtmlFenye(pageSize, pageID, Total, Request.Url.ToString()) %></div>
    </div>
</asp:Content>
