<%@ Page Title="我的收藏" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="WishList.aspx.cs" Inherits="ElroVia.Customer.WishList" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRequest" runat="server" Src="~/Scripts/request.js" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/wishList.js" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="2" /></div>
    <div class="member-main">
        <h2>我的收藏（共 <%= Total %> 件）</h2>
        <table class="list" id="favoriteList">
            <tr><th><input type="checkbox" id="checkAllFavorites" /></th><th>商品</th><th>价格</th><th>收藏时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptFavorites" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><input type="checkbox" class="favorite" value="<%# Eval("ProductID") %>" /></td>
                        <td><a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>"><img src="<%# ProductPicture.GetPicturePath(Convert.ToInt32(Eval("ProductID")), "1", ProductPicture.Size80(), Eval("Size80")) %>" alt="" class="thumb" /><%# Eval("ProductName") %></a></td>
                        <td><span class="price">￥<%# Eval("SalePrice", "{0:0.00}") %></span></td>
                        <td><%# Eval("AddTime", "{0:yyyy-MM-dd}") %></td>
                        <td><a href="#" class="deleteFavorite" data-id="<%# Eval("ProductID") %>">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p><input type="button" id="btnDeleteFavorites" class="btn" value="删除选中" /><span class="tip" id="favoriteTip"></span></p>
        <div class="pager"><%= ProductPicture.HtmlFenye(pageSize, pageID, Total, "/Customer/WishList.aspx?pageID=" + pageID) %></div>
    </div>
</asp:Content>
