<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ShopCartDetail.ascx.cs" Inherits="ElroVia.ControlTemplate.ShopCart.ShopCartDetail" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<div id="shopCartDetail">
<% if (Cart.Products.Count == 0 && Cart.ProductGroups.Count == 0) { %>
    <p class="cart-empty">您的购物车还是空的，<a href="/">去挑选商品</a></p>
<% } else { %>
    <table class="cart">
        <tr><th>商品</th><th>单价</th><th>数量</th><th>小计</th><th>操作</th></tr>
<% foreach (DataViewRecord product in Cart.Products) { int productID = product.GetValue<int>("Product.ProductID"); %>
        <tr class="cart-product">
            <td><a href="/Product/ProductDetail.aspx?productID=<%= productID %>"><%= Server.HtmlEncode(product.ToSafeString("Product.ProductName")) %></a>
                <% if (Cart.ValidProductInventory(productID)) { %><span class="stock">库存不足</span><% } %></td>
            <td class="price"><%= Cart.GetProductPrice(product) %></td>
            <td><input type="text" class="qty" size="3" data-product-id="<%= productID %>" value="<%= Cart.GetProductNumber(productID) %>" /></td>
            <td class="price"><%= Cart.GetPromotionCodeProductBuyPrice(productID) %></td>
            <td><a href="/Product/ShoppingCart.aspx?set=delete&amp;id=<%= productID %>">删除</a></td>
        </tr>
<% if (Cart.ProductGifts.ContainsKey(productID)) foreach (DataViewRecord gift in Cart.ProductGifts[productID]) { int giftID = gift.GetValue<int>("ProductGift.GiftID"); %>
        <tr class="cart-gift">
            <td colspan="4">赠品：<%= Server.HtmlEncode(gift.ToSafeString("Product.ProductName")) %> x <%= gift.GetValue<int>("Total.GiftQuantity") %>
                <% if (Cart.ValidGiftInventory(gift)) { %><span class="stock">赠品库存不足</span><% } %></td>
            <td><% if (Cart.CartHasGift(giftID)) { %>已选 <a href="/Product/ShoppingCart.aspx?set=delete_gift&amp;id=<%= giftID %>">取消</a><% } else { %><a href="/Product/ShoppingCart.aspx?set=add_gift&amp;id=<%= giftID %>&amp;gpid=<%= productID %>">选择赠品</a><% } %></td>
        </tr>
<% } %>
<% } %>
<% foreach (ProductGroup productGroup in Cart.ProductGroups) { int groupID = productGroup.ProductGroupID; %>
        <tr class="cart-group">
            <td>组合：<%= Server.HtmlEncode(productGroup.ProductGroupName) %> (优惠￥<%= productGroup.GroupPrice.ToString("F2") %>)</td>
            <td class="price">￥<%= Cart.CalcGroupUnitPrice(groupID).ToString("F2") %></td>
            <td><input type="text" class="qty" size="3" data-group-id="<%= groupID %>" value="<%= Cart.GetGroupNumber(groupID) %>" /></td>
            <td class="price">￥<%= Cart.CalcGroupAmount(groupID).ToString("F2") %></td>
            <td><a href="/Product/ShoppingCart.aspx?set=delete_group&amp;id=<%= groupID %>">删除</a></td>
        </tr>
<% if (Cart.ProductGroupProducts.ContainsKey(groupID)) foreach (DataViewRecord groupProduct in Cart.ProductGroupProducts[groupID]) { %>
        <tr class="cart-group-product">
            <td colspan="5"><%= Server.HtmlEncode(groupProduct.ToSafeString("Product.ProductName")) %> ￥<%= groupProduct.GetValue<decimal>("Price").ToString("F2") %> x <%= groupProduct.GetValue<int>("ProductGroup.ProductQuantity") %>
                <% if (Cart.ValidGroupInventory(groupProduct)) { %><span class="stock">库存不足</span><% } %></td>
        </tr>
<% } %>
<% } %>
    </table>
<% if (Cart.PromotionGifts.Count > 0) { %>
    <div class="cart-promotion">
        <h3>满额换购（每单限换购一种）</h3>
        <ul>
<% foreach (DataViewRecord promotionGift in Cart.PromotionGifts) { int actionID = promotionGift.GetValue<int>("PromotionAction.PromotionActionID"); %>
            <li>满￥<%= promotionGift.GetValue<decimal>("PromotionAction.AllowAmount").ToString("F2") %> 加￥<%= promotionGift.GetValue<decimal>("PromotionAction.SaleAmount").ToString("F2") %>
                换购 <%= Server.HtmlEncode(promotionGift.ToSafeString("Product.ProductName")) %> x <%= promotionGift.GetValue<int>("PromotionAction.GiftProductQuantity") %>
                <% if (Cart.ValidPromotionGiftInventory(promotionGift)) { %><span class="stock">库存不足</span><% } %>
                <% if (Cart.CartHasPromotionGift(actionID)) { %>已换购 <a href="/Product/ShoppingCart.aspx?set=delete_promotion&amp;id=<%= actionID %>">取消</a><% } else { %><a href="/Product/ShoppingCart.aspx?set=add_promotion&amp;id=<%= actionID %>">换购</a><% } %></li>
<% } %>
        </ul>
    </div>
<% } %>
    <div class="cart-total">
        总重量：<%= Cart.CalcTotalWeight() %>kg　可得积分：<%= Cart.CalcTotalSocre() %>　商品总额：<span class="price" id="cartTotal">￥<%= Cart.CalcTotalAmount().ToString("F2") %></span>
    </div>
<% } %>
    <div class="cart-code">
        团购优惠码：<input type="text" id="promotionCode" /> <input type="button" id="btnPromotionCode" value="使用" />
    </div>
    <div class="cart-actions">
        <a href="/Product/ShoppingCart.aspx?set=clear">清空购物车</a>
        <a href="/">继续购物</a>
        <a class="checkout" href="/Product/ConfirmOrder.aspx">去结算</a>
    </div>
</div>
