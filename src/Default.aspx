<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ElroVia.Default" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/countdown.js" />
    <dal:HtmlResource ID="jsImgPlayer" runat="server" Src="~/Scripts/imgplayer.js" />
    <dal:HtmlResource ID="jsRechargeOrder" runat="server" Src="~/Scripts/recharge.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box" id="categoryNavig">
            <h3>商品分类</h3>
            <asp:Repeater ID="rptCategoryNavig" runat="server" OnItemDataBound="rptCategoryNavig_ItemDataBound">
                <ItemTemplate>
                    <dl>
                        <dt><a href="/Product/Channel.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dt>
                        <asp:Repeater ID="rptList" runat="server">
                            <ItemTemplate><dd><a href="/Product/index.aspx?cID=<%# Eval("ChildID") %>"><%# Eval("ChildName") %></a></dd></ItemTemplate>
                        </asp:Repeater>
                    </dl>
                </ItemTemplate>
            </asp:Repeater>
        </div>
        <div class="box" id="brandNavig">
            <h3>品牌导航</h3>
            <asp:Repeater ID="rptBrandNavig" runat="server" OnItemDataBound="rptBrandNavig_ItemDataBound">
                <ItemTemplate>
                    <dl>
                        <dt><a href="/Product/Channel.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dt>
                        <asp:Repeater ID="rptList" runat="server">
                            <ItemTemplate><dd><a href="/Product/BrandDetail.aspx?bID=<%# Eval("ChildID") %>"><%# Eval("ChildName") %></a></dd></ItemTemplate>
                        </asp:Repeater>
                    </dl>
                </ItemTemplate>
            </asp:Repeater>
        </div>
        <div class="box" id="leftBottomAD">
            <asp:Repeater ID="rptLeftBottomAD" runat="server">
                <ItemTemplate>
                    <a href="<%# Eval("LinkURL") %>" title="<%# Eval("ImgTitle") %>"><img src="<%# Eval("ImgURL") %>" alt="<%# Eval("ImgTitle") %>" width="190" /></a>
                </ItemTemplate>
            </asp:Repeater>
        </div>
    </div>

    <div class="col-main">
        <div id="flashAD"><%= GetFlashAD() %></div>

        <div class="box" id="groupAD">
            <asp:Repeater ID="rptGroupAD" runat="server" OnItemDataBound="rptGroupAD_ItemDataBound">
                <ItemTemplate>
                    <div class="groupad">
                        <a href="<%# Eval("LinkURL") %>" title="<%# Eval("ImgTitle") %>"><img src="<%# Eval("ImgURL") %>" alt="<%# Eval("ImgTitle") %>" /></a>
                        <ul>
                            <asp:Repeater ID="rptTextAD" runat="server">
                                <ItemTemplate><li><a href="<%# Eval("LinkURL") %>"><%# Eval("ImgTitle") %></a></li></ItemTemplate>
                            </asp:Repeater>
                        </ul>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </div>

        <% if (ShowPanicBuy) { %>
        <div class="box" id="panicBuy">
            <h3>限时抢购
                <%= panicbuyType == 1 ? "距开始" : "距结束" %>：<span id="panicCountdown" class="countdown" data-date="<%= startDate.ToString("yyyy/MM/dd HH:mm:ss") %>" data-now="<%= DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") %>"><%= startDate.ToString("yyyy-MM-dd HH:mm") %></span>
            </h3>
            <ul class="products">
                <asp:Repeater ID="rptPanicbuy" runat="server">
                    <ItemTemplate>
                        <li>
                            <a href="/Product/ProductDetail.aspx?productID=<%# ((DataRow)Container.DataItem)["ProductID"] %>" title="<%# ((DataRow)Container.DataItem)["ProductDesc"] %>">
                                <img src="<%# ProductPicture.GetPicturePath(Convert.ToInt32(((DataRow)Container.DataItem)["ProductID"]), "1", ProductPicture.Size125(), ((DataRow)Container.DataItem)["Size125"]) %>" alt="<%# ((DataRow)Container.DataItem)["ProductName"] %>" /><br />
                                <%# ((DataRow)Container.DataItem)["ProductName"] %></a><br />
                            <span class="price">￥<%# ((DataRow)Container.DataItem)["SalePromotionPrice"] %></span>
                            <span class="marketprice">￥<%# ((DataRow)Container.DataItem)["MarketPrice"] %></span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <div class="clear"></div>
        </div>
        <% } %>

        <asp:Repeater ID="rptCategoryComment" runat="server" OnItemDataBound="rptCategoryComment_ItemDataBound">
            <ItemTemplate>
                <div class="box categorycomment">
                    <h3><a href="/Product/Channel.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></h3>
                    <div class="categoryad"><%# BindCategoryImageAD((int)Eval("CategoryID")) %></div>
                    <ul class="products">
                        <asp:Repeater ID="rptList" runat="server">
                            <ItemTemplate>
                                <li>
                                    <a href="/Product/ProductDetail.aspx?productID=<%# ((ProductListItem)Container.DataItem).ProductID %>" title="<%# ((ProductListItem)Container.DataItem).ProductDesc %>">
                                        <img src="<%# ProductPicture.GetPicturePath(((ProductListItem)Container.DataItem).ProductID, "1", ProductPicture.Size125(), ((ProductListItem)Container.DataItem).Size125) %>" alt="<%# ((ProductListItem)Container.DataItem).ProductName %>" /><br />
                                        <%# ((ProductListItem)Container.DataItem).ProductName %></a><br />
                                    <span class="price">￥<%# ((ProductListItem)Container.DataItem).SalePrice %></span>
                                    <span class="marketprice">￥<%# ((ProductListItem)Container.DataItem).MarketPrice %></span>
                                </li>
                            </ItemTemplate>
                        </asp:Repeater>
                    </ul>
                    <div class="clear"></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>

    <div class="col-right">
        <div id="rightTopAD"><%= BindRightTopImgAD() %></div>

        <div class="box" id="recharge">
            <h3>手机充值</h3>
            <input type="hidden" id="rechargeStatus" value="<%= RechartStatus %>" />
            <div id="rechargeOpen" <%= GetRechargeShow(0) %>>
                面值：<select id="rechargeAmount"><%= GetRechargeProduct() %></select> 元<br />
                手机号：<input type="text" id="rechargePhone" maxlength="11" /><br />
                <input type="button" id="btnRecharge" value="立即充值" />
            </div>
            <div id="rechargeClosed" <%= GetRechargeShow(1) %>>手机充值暂停服务</div>
        </div>

        <div class="box" id="bulletin">
            <h3><a class="more" href="/ListPage/NewsList.aspx?cid=1">更多</a>新闻公告</h3>
            <ul>
                <asp:Repeater ID="rptBulletin" runat="server">
                    <ItemTemplate><li><a href="/ListPage/NewsDetail.aspx?Nid=<%# Eval("ArticleID") %>" title="<%# Eval("ArticleTitle") %>"><%# SubTilteString((string)Eval("ArticleTitle")) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>

        <div class="box" id="buyInfo">
            <h3><a class="more" href="/ListPage/NewsList.aspx?cid=2">更多</a>资讯导购</h3>
            <ul>
                <asp:Repeater ID="rptBuyInfo" runat="server">
                    <ItemTemplate><li><a href="/ListPage/NewsDetail.aspx?Nid=<%# Eval("ArticleID") %>" title="<%# Eval("ArticleTitle") %>"><%# SubTilteString((string)Eval("ArticleTitle")) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>

        <asp:Repeater ID="rptCategoryRank" runat="server" OnItemDataBound="rptCategoryRank_ItemDataBound">
            <ItemTemplate>
                <div class="box categoryrank">
                    <h3><%# Eval("CategoryName") %>排行</h3>
                    <div class="ranktabs">
                        <asp:Repeater ID="rptCategoryName" runat="server">
                            <ItemTemplate><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a> </ItemTemplate>
                        </asp:Repeater>
                    </div>
                    <asp:Repeater ID="rptRankList" runat="server" OnItemDataBound="rptRankList_ItemDataBound">
                        <ItemTemplate>
                            <ul class="ranklist">
                                <asp:Repeater ID="rptList" runat="server">
                                    <ItemTemplate><%# BindCategoryRank(Container.ItemIndex, Container.DataItem) %></ItemTemplate>
                                </asp:Repeater>
                            </ul>
                        </ItemTemplate>
                    </asp:Repeater>
                </div>
            </ItemTemplate>
        </asp:Repeater>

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
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentFooter" runat="server">
    <div class="box" id="brandList">
        <h3><a class="more" href="/ListPage/BrandList.aspx">更多</a>品牌专卖</h3>
        <asp:Repeater ID="rptBrandList" runat="server">
            <ItemTemplate><a href="/Product/BrandDetail.aspx?bID=<%# Eval("BrandID") %>"><%# Eval("BrandName") %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="box" id="friendLink">
        <h3><a class="more" href="/ListPage/Links.aspx">更多</a>友情链接</h3>
        <%= GetFriendLink(20) %>
    </div>
</asp:Content>
