<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="ElroVia.Product.Search" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="cssProductList" runat="server" Src="~/Styles/productlist.css" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/search.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box" id="searchCategory">
            <h3>分类</h3>
            <ul>
                <asp:Repeater ID="rptCategoryList" runat="server">
                    <ItemTemplate><li><a href="<%# GetLinkURL("categoryID", Eval("CategoryID").ToString()) %>"><%# Eval("CategoryName") %></a> (<%# Eval("Num") %>)</li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
    </div>
    <div class="col-wide">
        <div class="box searchwhere">
            搜索“<%= Server.HtmlEncode(Request.QueryString["keyword"]) %>”<%= WriteSearchWhere() %>，共 <%= total %> 个商品
        </div>
        <div class="box filter">
            品牌：<asp:Repeater ID="rptBrandList" runat="server">
                <ItemTemplate><a href="<%# GetLinkURL("BrandID", Eval("Value").ToString()) %>"><%# Eval("RouteName") %></a>(<%# Eval("Num") %>) </ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptBrandMore" runat="server">
                <HeaderTemplate><span class="more">更多品牌：</span></HeaderTemplate>
                <ItemTemplate><a href="<%# GetLinkURL("BrandID", Eval("Value").ToString()) %>"><%# Eval("RouteName") %></a>(<%# Eval("Num") %>) </ItemTemplate>
            </asp:Repeater><br />
            排序：<a href="<%= GetLinkURL("sort", "10") %>">默认</a>
            <a href="<%= GetLinkURL("sort", "20") %>">价格从低到高</a>
            <a href="<%= GetLinkURL("sort", "21") %>">价格从高到低</a>
            <a href="<%= GetLinkURL("sort", "31") %>">最新上架</a><br />
            在结果中搜索：<input type="text" id="inKeyword" value="<%= Server.HtmlEncode(Request.QueryString["inKeyword"]) %>" /> <input type="button" id="btnInSearch" value="搜索" />
        </div>
        <% if (total == 0) { %>
        <div class="notice">抱歉，没有找到与“<%= Server.HtmlEncode(Request.QueryString["keyword"]) %>”相关的商品。</div>
        <% } %>
        <div class="pager" id="topPagePanel" runat="server"></div>
        <ul class="products" id="productList">
            <asp:Repeater ID="rptSearchList" runat="server">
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
        <div class="pager" id="pagePanel" runat="server"></div>
    </div>
</asp:Content>
