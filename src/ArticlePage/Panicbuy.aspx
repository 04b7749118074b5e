<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Panicbuy.aspx.cs" Inherits="ElroVia.ArticlePage.Panicbuy" %>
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
    <div class="promotion" id="panicbuy">
        <h2><%= pTitle %></h2>
        <div class="promotion-header"><img src="<%= headHTML %>" alt="<%= pTitle %>" /></div>
        <div class="box panic-time">
            <%= panicbuyType == 1 ? "距开始" : "距结束" %>：<span class="countdown" data-date="<%= panicDate.ToString("yyyy/MM/dd HH:mm:ss") %>" data-now="<%= DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") %>"><%= panicDate.ToString("yyyy-MM-dd HH:mm") %></span>
            <span class="gray2">（<%= startDate.ToString("yyyy-MM-dd HH:mm") %> 至 <%= endDate.ToString("yyyy-MM-dd HH:mm") %>）</span>
        </div>
        <asp:Repeater ID="rptPromotion" runat="server" OnItemDataBound="rptPromotion_ItemDataBound">
            <ItemTemplate>
                <div class="box">
                    <h3><%# Eval("GroupName") %></h3>
                    <ul class="products">
                        <asp:Repeater ID="rptList" runat="server">
                            <ItemTemplate>
                                <li>
                                    <a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>" title="<%# Eval("ProductDesc") %>">
                                        <img src="<%# ProductPicture.GetPicturePath(Convert.ToInt32(Eval("ProductID")), "1", ProductPicture.Size220(), Eval("Size220")) %>" alt="<%# Eval("ProductName") %>" /><br />
                                        <%# Eval("ProductName") %></a><br />
                                    <span class="price">￥<%# Eval("SalePromotionPrice") %></span>
                                    <span class="marketprice">￥<%# Eval("MarketPrice") %></span><br />
                                    <span class="gray2">限量<%# Eval("TotalQuantity") %>件<%# Convert.ToInt32(Eval("AllowQuantity")) > 0 ? "，每单限购" + Eval("AllowQuantity") + "件" : "" %></span><br />
                                    <%# panicbuyType == 1 ? "<span class=\"gray2\">即将开抢</span>" : Convert.ToInt32(Eval("inverntory")) > 0 ? "<a class=\"add-cart\" href=\"/Product/ShoppingCart.aspx?set=add&amp;id=" + Eval("ProductID") + "\">立即抢购</a>" : "<span class=\"gray2\">已抢光</span>" %>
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
