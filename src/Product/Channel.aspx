<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Channel.aspx.cs" Inherits="ElroVia.Product.Channel" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="cssProductList" runat="server" Src="~/Styles/productlist.css" />
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
    <dal:HtmlResource ID="jsChannelAD" runat="server" Src="~/Scripts/channelad.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box" id="navigation">
            <h3><%= categoryName %></h3>
            <% DataTable navigation = BindNavigation(); %>
            <% foreach (DataRow category in GetNavigCategory(navigation, 0).Rows) { %>
            <dl>
                <dt><a href="/Product/index.aspx?cID=<%= category["CategoryID"] %>"><%= category["CategoryName"] %></a></dt>
                <% foreach (DataRow child in GetNavigCategory(navigation, Convert.ToInt32(category["CategoryID"])).Rows) { %>
                <% if (child["ChildID"] != DBNull.Value) { %><dd><a href="/Product/index.aspx?cID=<%= child["ChildID"] %>"><%= child["ChildName"] %></a></dd><% } %>
                <% } %>
            </dl>
            <% } %>
        </div>
        <div class="box" id="recommend">
            <h3>热卖推荐</h3>
            <ul>
            <% foreach (ProductListItem product in GetRecommend()) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= product.ProductID %>"><%= product.ProductName %></a> <span class="price">￥<%= product.SalePrice %></span></li>
            <% } %>
            </ul>
        </div>
        <div class="box" id="browseHistory">
            <h3>浏览历史</h3>
            <ul>
            <% string[] browseIDs; IList<ProductListItem> browseList = BindBrowseProduct(out browseIDs); %>
            <% if (browseList != null) { foreach (ProductListItem product in browseList) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= product.ProductID %>"><%= product.ProductName %></a></li>
            <% } } %>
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
                            <span class="marketprice">￥<%# Eval("MarketPrice") %></span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <div class="clear"></div>
        </div>
        <asp:Repeater ID="rptCategoryCommend" runat="server" OnItemDataBound="rptCategoryCommend_ItemDataBound">
            <ItemTemplate>
                <div class="box categoryblock">
                    <h3><a class="more" href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>">更多</a><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></h3>
                    <ul class="products">
                        <asp:Repeater ID="rptCommendInfo" runat="server">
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
            </ItemTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
