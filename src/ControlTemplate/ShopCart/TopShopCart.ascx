<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TopShopCart.ascx.cs" Inherits="ElroVia.ControlTemplate.ShopCart.TopShopCart" %>
<div id="topShopCart" class="topcart">
    <a href="/Product/ShoppingCart.aspx">购物车</a>
    <ul>
        <asp:Repeater ID="rptCartProducts" runat="server">
            <ItemTemplate>
                <li data-product-id="<%# ((Dalravik.DB.Entity.DataViewRecord)Container.DataItem).GetValue<int>("Product.ProductID") %>">
                    <a href="/Product/ProductDetail.aspx?productID=<%# ((Dalravik.DB.Entity.DataViewRecord)Container.DataItem).GetValue<int>("Product.ProductID") %>"><%# ((Dalravik.DB.Entity.DataViewRecord)Container.DataItem).ToSafeString("Product.ProductName") %></a>
                    <span class="price"><%# ElroVia.Product.ShoppingCartManager.Current.GetProductPrice((Dalravik.DB.Entity.DataViewRecord)Container.DataItem) %></span>
                    x <%# ElroVia.Product.ShoppingCartManager.Current.GetProductNumber(((Dalravik.DB.Entity.DataViewRecord)Container.DataItem).GetValue<int>("Product.ProductID")) %>
                    <a href="#" class="top-add">+</a> <a href="#" class="top-delete">删除</a>
                </li>
            </ItemTemplate>
        </asp:Repeater>
    </ul>
    <span>合计：<span class="price">￥<%= ElroVia.Product.ShoppingCartManager.Current.CalcTotalAmount().ToString("F2") %></span></span>
    <a href="/Product/ShoppingCart.aspx">去结算</a>
</div>
