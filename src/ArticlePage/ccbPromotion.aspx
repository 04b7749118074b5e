<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ccbPromotion.aspx.cs" Inherits="ElroVia.ArticlePage.ccbPromotion" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/promotion.css" />
    <dal:HtmlResource ID="cssNewsList" runat="server" Src="~/Styles/newslist.css" />
    <dal:HtmlResource ID="HtmlResource2" runat="server" Src="~/Scripts/countdown.js" />
    <dal:HtmlResource ID="HtmlResource3" runat="server" Src="~/Scripts/request.js" />
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsProductDetail" runat="server" Src="~/Scripts/productinfo.js" />
    <dal:HtmlResource ID="jsAdd" runat="server" Src="~/Scripts/add.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div class="promotion" id="ccbPromotion">
        <div class="promotion-header"><%= ptHeard %></div>
        <asp:Repeater ID="rptPromotion" runat="server" OnItemDataBound="rptPromotion_ItemDataBound">
            <ItemTemplate>
                <div class="box">
                    <h3><a href="/Product/index.aspx?cID=<%# Eval("categoryID") %>"><%# Eval("categoryName") %></a></h3>
                    <ul class="products">
                        <asp:Repeater ID="rptList" runat="server">
                            <ItemTemplate>
                                <li style="width:<%# 970 / columnCount - 6 %>px">
                                    <a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>" title="<%# Eval("ProductDesc") %>">
                                        <img src="<%# ProductPicture.GetPicturePath((int)Eval("ProductID"), "1", ProductPicture.Size125(), Eval("Size125")) %>" alt="<%# Eval("ProductName") %>" /><br />
                                        <%# Eval("ProductName") %></a><br />
                                    <span class="marketprice">￥<%# Eval("SalePrice") %></span>
                                    龙卡价 <span class="price ccb-price">￥<%# Eval("ccbPrice") %></span><br />
                                    <span class="gray2">评分 <%# Eval("AverageRank", "{0:F1}") %>（<%# Eval("CommentTotal") %>条评论）</span><br />
                                    <%# Convert.ToInt32(Eval("inverntory")) > 0 ? "<a class=\"add-cart\" href=\"/Product/ShoppingCart.aspx?set=add&amp;id=" + Eval("ProductID") + "\">加入购物车</a>" : "<span class=\"gray2\">暂时缺货</span>" %>
                                </li>
                            </ItemTemplate>
                        </asp:Repeater>
                    </ul>
                    <div class="clear"></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <div class="promotion-bottom"><%= ptBottom %></div>
    </div>
</asp:Content>
