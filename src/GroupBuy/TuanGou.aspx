<%@ Page Title="团购 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="TuanGou.aspx.cs" Inherits="ElroVia.GroupBuy.TuanGou" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/promotion.css" />
    <dal:HtmlResource ID="HtmlResource2" runat="server" Src="~/Scripts/readAreas.js" />
    <dal:HtmlResource ID="HtmlResource3" runat="server" Src="~/Scripts/orderAddress.js" />
    <dal:HtmlResource ID="jsAdd" runat="server" Src="~/Scripts/countdown.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-wide groupbuy" id="groupBuy" data-group-id="<%= gbEntity.GroupID %>">
        <div class="box">
            <h2><%= HttpUtility.HtmlEncode(gbEntity.GroupTitle) %></h2>
            <div class="picture"><img src="<%= ProductPicture.GetPicturePath(gbEntity.ProductID, "1", ProductPicture.Size220(), true) %>" alt="<%= HttpUtility.HtmlAttributeEncode(gbEntity.GroupTitle) %>" width="220" height="220" /></div>
            <p>团购价：<span class="price">￥<%= gbEntity.SalePrice.ToString("F2") %></span>
                原价：<span class="marketprice">￥<%= gbEntity.MarketPrice.ToString("F2") %></span>
                折扣：<%= gbEntity.MarketPrice > 0 ? (gbEntity.SalePrice / gbEntity.MarketPrice * 10).ToString("F1") : "10" %>折
                节省：￥<%= (gbEntity.MarketPrice - gbEntity.SalePrice).ToString("F2") %></p>
            <p>已有 <span id="groupBuyNum"><%= gbEntity.BuyNum %></span> 件售出</p>
            <p>距结束：<span class="countdown" data-date="<%= gbEntity.EndDate.ToString("yyyy/MM/dd HH:mm:ss") %>" data-now="<%= DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") %>"><%= gbEntity.EndDate.ToString("yyyy-MM-dd HH:mm") %></span></p>
            <p><%= HttpUtility.HtmlEncode(gbEntity.Description) %></p>
            <p class="gray2"><%= HttpUtility.HtmlEncode(gbEntity.ProductDesc) %></p>
            <div class="clear"></div>
        </div>
        <div class="box" id="gpasOrder">
            <h3>团购券下单</h3>
            <p>团购券号：<input type="text" id="groupCode" maxlength="50" /> <input type="button" id="btnGroupCode" value="验证" /> <span class="tip" id="groupCodeTip"></span></p>
            <div id="gpasForm" style="display: none">
                <p>该团购券可领取 <span id="gpasNumber"></span> 件商品，已优惠 <span class="price">￥<span id="gpasDiscount"></span></span></p>
                <h4>收货地址</h4>
                <div id="orderAddress">
                    <div id="addressForm" data-id="0" data-area="0">
                        <p><label for="addressTitle">地址名称：</label><input type="text" id="addressTitle" maxlength="50" /></p>
                        <p><label for="realName">收货人：</label><input type="text" id="realName" maxlength="50" /></p>
                        <p><label>所在地区：</label><select id="province"></select> <select id="city"></select> <select id="district"></select></p>
                        <p><label for="address">详细地址：</label><input type="text" id="address" maxlength="200" /></p>
                        <p><label for="zipCode">邮编：</label><input type="text" id="zipCode" maxlength="10" /></p>
                        <p><label for="telephone">电话：</label><input type="text" id="telephone" maxlength="30" /></p>
                        <p><label for="cellphone">手机：</label><input type="text" id="cellphone" maxlength="30" /></p>
                        <p><label for="email">邮箱：</label><input type="text" id="email" maxlength="100" /></p>
                        <p><label></label><input type="button" id="btnSaveAddress" value="保存收货地址" /> <span class="tip" id="addressTip"></span></p>
                    </div>
                </div>
                <p>配送费：<span class="price">￥<span id="gpasDeliverFee">0.00</span></span> <span class="tip" id="gpasAddressTip"></span></p>
                <p>付款方式：<label><input type="radio" name="gpasPaymentType" value="1" checked="checked" />货到付款(现金)</label>
                    <label><input type="radio" name="gpasPaymentType" value="2" />货到付款(POS机刷卡)</label></p>
                <p>送货时间：<select id="requestTime"><option>任何时间</option><option>工作日</option><option>周末</option></select>
                    备注：<input type="text" id="requestContent" maxlength="200" /></p>
                <p><input type="button" id="btnGroupOrder" value="提交订单" /></p>
            </div>
        </div>
    </div>
    <div class="col-left">
        <asp:Repeater ID="rptGroupList" runat="server">
            <HeaderTemplate><div class="box" id="groupList"><h3>其他团购</h3><ul></HeaderTemplate>
            <ItemTemplate><li><a href="/GroupBuy/TuanGou.aspx?GroupID=<%# Eval("GroupID") %>"><%# HttpUtility.HtmlEncode(Eval("GroupTitle")) %></a> <span class="price">￥<%# Eval("SalePrice", "{0:F2}") %></span></li></ItemTemplate>
            <FooterTemplate></ul></div></FooterTemplate>
        </asp:Repeater>
        <div class="box" id="recommend">
            <h3>同类推荐</h3>
            <ul>
                <% foreach (var p in GetRecommend()) { %>
                <li><a href="/Product/ProductDetail.aspx?productID=<%= p.ProductID %>"><%= HttpUtility.HtmlEncode(p.ProductName) %></a>
                    <span class="price">￥<%= p.SalePrice.ToString("F2") %></span>
                    <a href="/Product/ShoppingCart.aspx?set=add&amp;id=<%= p.ProductID %>">加入购物车</a></li>
                <% } %>
            </ul>
        </div>
    </div>
</asp:Content>
