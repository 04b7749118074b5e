<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ProductDetail.aspx.cs" Inherits="ElroVia.Product.ProductDetail" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssJqzoom" runat="server" Src="~/Styles/jqzoom.css" />
    <dal:HtmlResource ID="jsProductDetail" runat="server" Src="~/Scripts/productdetail.js" />
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
    <dal:HtmlResource ID="jsJQzoom" runat="server" Src="~/Scripts/jqzoom.js" />
    <dal:HtmlResource ID="jsAdd" runat="server" Src="~/Scripts/add.js" />
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/detail.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% DataRow product = dsProductInfo.Tables[0].Rows[0]; DataTable groupProducts = dsProductInfo.Tables[2]; %>
    <div class="crumb"><a href="/Default.aspx">首页</a> &gt; <a href="/Product/index.aspx?cID=<%= product["CategoryID"] %>"><%= product["CategoryName"] %></a> &gt; <%= product["ProductName"] %></div>
    <div class="col-right">
        <div class="box">
            <h3>同类商品</h3>
            <ul id="sameCategory"></ul>
        </div>
        <div class="box" id="browseHistory">
            <h3>浏览历史</h3>
            <ul>
            <% string[] browseIDs; IList<ProductListItem> browseList = BindBrowseProduct(out browseIDs); %>
            <% if (browseList != null) { foreach (ProductListItem item in browseList) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= item.ProductID %>"><%= item.ProductName %></a> <span class="price">￥<%= item.SalePrice %></span></li>
            <% } } %>
            </ul>
        </div>
    </div>
    <div class="col-wide" id="productDetail" data-product-id="<%= productID %>" data-category-id="<%= product["CategoryID"] %>">
        <div class="box">
            <img class="picture" src="<%= ProductPicture.GetPicturePath(productID, "1", ProductPicture.Size220(), product["Size220"]) %>" alt="<%= product["ProductName"] %>" />
            <div class="info">
                <h2><%= product["ProductName"] %></h2>
                <p><%= product["ProductDesc"] %></p>
                <p>品牌：<a href="/Product/BrandDetail.aspx?bID=<%= product["BrandID"] %>"><%= product["BrandName"] %></a>　规格：<%= product["ProductSpec"] %></p>
                <p>市场价：<span class="marketprice">￥<%= product["MarketPrice"] %></span>　本店价：<span class="price">￥<%= product["SalePrice"] %></span></p>
                <p>库存：<%= Convert.ToInt32(product["Inventory"]) > 0 ? "有货" : "缺货" %><% if (FreeDeliver != null) { %>　配送：<%= FreeDeliver %><% } %></p>
                <p>数量：<input type="text" id="buyNum" value="1" size="3" />
                    <input type="button" id="btnAddCart" value="加入购物车" />
                    <input type="button" id="btnFavorite" value="收藏" />
                    <a href="/Product/ShoppingCart.aspx">去购物车结算</a></p>
                <p><a href="/Product/Comment.aspx?productID=<%= productID %>">发表评论</a>　<a href="/Product/Consulting.aspx?productID=<%= productID %>">商品咨询</a></p>
            </div>
            <div class="clear"></div>
        </div>
        <% foreach (DataRow group in dsProductInfo.Tables[1].Rows) { int groupID = Convert.ToInt32(group["ProductGroupID"]); %>
        <div class="box productgroup">
            <h3><%= group["ProductGroupName"] %></h3>
            <ul>
            <% foreach (DataRow item in groupProducts.Select("ProductGroupID = " + groupID)) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= item["ProductID"] %>"><%= item["ProductName"] %></a> × <%= item["ProductQuantity"] %></li>
            <% } %>
            </ul>
            市场价：<span class="marketprice">￥<%= getMarketPrice(groupProducts, groupID) %></span>
            单买价：￥<%= GetSalePrice(groupProducts, groupID) %>
            组合价：<span class="price">￥<%= (Convert.ToDecimal(GetSalePrice(groupProducts, groupID)) - Convert.ToDecimal(group["GroupPrice"])).ToString("F2") %></span>
            <input type="button" class="add-group" data-group-id="<%= groupID %>" value="购买组合" />
        </div>
        <% } %>
        <div class="box">
            <h3>商品介绍</h3>
            <%= product["TextDesc"] %>
        </div>
        <div class="box" id="comments">
            <h3>商品评论</h3>
            <% IList<ProductComment> comments = (IList<ProductComment>)rptFeedBackList.DataSource; %>
            <p>
            <% for (int rank = 5; rank >= 1; rank--) { int count = GetCommentSum(comments, rank); %>
                <%= rank %>分：<%= count %>人 (<%= GetCommentRatio(count, 1, comments.Count).ToString("F0") %>%)
            <% } %>
            </p>
            <asp:Repeater ID="rptFeedBackList" runat="server">
                <ItemTemplate>
                    <div class="comment">
                        <b><%# Server.HtmlEncode((string)Eval("CommentTitle")) %></b> <%# Eval("RankRate") %>分 <span class="gray2"><%# Server.HtmlEncode((string)Eval("UserName")) %> <%# Eval("CommentDate", "{0:yyyy-MM-dd HH:mm}") %></span>
                        <p><%# Server.HtmlEncode((string)Eval("CommentContent")) %></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptCommentList" runat="server" />
        </div>
    </div>
</asp:Content>
