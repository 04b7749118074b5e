<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="ElroVia.Product.Category" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="cssProductList" runat="server" Src="~/Styles/productlist.css" />
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box" id="categoryList">
            <h3><%= categoryName %></h3>
            <ul>
                <asp:Repeater ID="rptCategoryList" runat="server">
                    <ItemTemplate><li><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div class="box" id="comments">
            <h3>最新评论</h3>
            <ul>
            <% foreach (DataRow row in BindComment().Rows) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= row["ProductID"] %>"><%= row["ProductName"] %></a><br />
                    <%= Server.HtmlEncode((string)row["UserName"]) %>：<%= Server.HtmlEncode((string)row["CommentTitle"]) %></li>
            <% } %>
            </ul>
        </div>
    </div>
    <div class="col-wide">
        <div class="box" id="commendProduct">
            <h3><%= categoryName %>推荐</h3>
            <ul class="products">
                <asp:Repeater ID="rptCommendProduct" runat="server">
                    <ItemTemplate>
                        <li>
                            <a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>" title="<%# Eval("ProductDesc") %>">
                                <img src="<%# ProductPicture.GetPicturePath((int)Eval("ProductID"), "1", ProductPicture.Size125(), Eval("Size125")) %>" alt="<%# Eval("ProductName") %>" /><br />
                                <%# Eval("ProductName") %></a><br />
                            <span class="price">￥<%# Eval("SalePrice") %></span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <div class="clear"></div>
        </div>
        <div class="box filter">
            品牌：<a href="<%= GetBrandURL(0) %>">全部</a>
            <asp:Repeater ID="rptBrandList" runat="server">
                <ItemTemplate><a href="<%# GetBrandURL(Eval("BrandID")) %>"><%# Eval("BrandName") %></a> </ItemTemplate>
            </asp:Repeater><br />
            排序：<a href="/Product/index.aspx?cID=<%= categoryID %>&amp;brandID=<%= brandID %>&amp;sort=10">默认</a>
            <a href="/Product/index.aspx?cID=<%= categoryID %>&amp;brandID=<%= brandID %>&amp;sort=20">价格从低到高</a>
            <a href="/Product/index.aspx?cID=<%= categoryID %>&amp;brandID=<%= brandID %>&amp;sort=21">价格从高到低</a>
            <a href="/Product/index.aspx?cID=<%= categoryID %>&amp;brandID=<%= brandID %>&amp;sort=31">最新上架</a>
            <span class="count">共 <%= total %> 个商品</span>
        </div>
        <div class="pager" id="topPagePanel" runat="server"></div>
        <ul class="products" id="productList">
            <asp:Repeater ID="rptCategoryProductList" runat="server">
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
