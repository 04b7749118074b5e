<%@ Page Title="积分商城" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ProductPoint.aspx.cs" Inherits="ElroVia.Product.ProductPoint" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
    <dal:HtmlResource ID="cssRefMyPoint" runat="server" Src="~/Styles/mypoint.css" />
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
    <dal:HtmlResource ID="cssProductList" runat="server" Src="~/Styles/productlist.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidPageSize" runat="server" Value="12" />
    <div class="box" id="pointMember">
        <asp:Panel ID="PanelY" runat="server">
            您好，<%= Server.HtmlEncode(MemberTicket.Current.UserName) %>！<a href="/Customer/MyPoint.aspx">查看我的积分</a>
        </asp:Panel>
        <asp:Panel ID="PanelN" runat="server">
            您还没有登录，<a href="/Login.aspx?ReturnUrl=<%= Server.UrlEncode(Request.RawUrl) %>">登录</a>后可用积分兑换商品。
        </asp:Panel>
    </div>
    <div class="box">
        <h3>积分兑换</h3>
        <div class="pager" id="topPagePanel" runat="server"></div>
        <ul class="products" id="productList">
            <asp:Repeater ID="rptProductPoint" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>" title="<%# Eval("ProductDesc") %>">
                            <img src="<%# ProductPicture.GetPicturePath(Convert.ToInt32(Eval("ProductID")), "1", ProductPicture.Size220(), Eval("Size220")) %>" alt="<%# Eval("ProductName") %>" /><br />
                            <%# GetString(Eval("ProductName").ToString(), 20) %></a><br />
                        <span class="marketprice">￥<%# Eval("MarketPrice") %></span>
                        <span class="price"><%# Eval("Score") %> 积分</span>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div class="clear"></div>
    </div>
</asp:Content>
