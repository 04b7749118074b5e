<%@ Page Title="填写核对订单 - ElroVia 网上超市" Language="C#" MasterPageFile="~/Product/Order.master" AutoEventWireup="true" CodeBehind="ConfirmOrder.aspx.cs" Inherits="ElroVia.Product.ConfirmOrder" %>
<%@ Import Namespace="Dalravik.DB.Entity" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefProductDetail" runat="server" Src="~/Styles/productdetail.css" />
    <dal:HtmlResource ID="cssRefSaleFlow" runat="server" Src="~/Styles/saleflow.css" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefArea" runat="server" Src="~/Scripts/readAreas.js" />
    <dal:HtmlResource ID="jsRefOrderAddress" runat="server" Src="~/Scripts/orderAddress.js" />
    <dal:HtmlResource ID="jsRefOrder" runat="server" Src="~/Scripts/order.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="confirmOrder" class="order-step">
        <h3>收货地址</h3>
        <div id="orderAddress" class="order-box"><asp:PlaceHolder ID="phOrderAddress" runat="server" /></div>
        <h3>配送方式</h3>
        <div id="deliverAndFee" class="order-box"><asp:PlaceHolder ID="phDeliverAndFee" runat="server" /></div>
        <asp:Panel ID="pnlInventory" runat="server" Visible="false" CssClass="cart-error">您的购物车中有商品不能配送到您所在的地区，请返回购物车修改。</asp:Panel>
        <h3>支付方式</h3>
        <div id="paymentTypes" class="order-box">
            <asp:Repeater ID="rptPaymentType" runat="server">
                <ItemTemplate><label><input type="radio" name="paymentType" value="<%# Eval("OrderPaymentTypeID") %>" /><%# Eval("OrderPaymentTypeName") %></label> </ItemTemplate>
            </asp:Repeater>
            <% decimal ccb = GetCCBPromotionPrice(); if (ccb > 0) { %>
            <p class="tip" id="ccbDiscount" data-amount="<%= ccb.ToString("F2") %>">使用建设银行卡支付可再优惠 ￥<%= ccb.ToString("F2") %></p>
            <% } %>
        </div>
        <h3>发票信息</h3>
        <div id="invoice" class="order-box"<%= IsShowInvoice() %>>
            <label><input type="checkbox" id="useInvoice" />需要发票</label>
            <asp:Repeater ID="rptInvoiceType" runat="server">
                <ItemTemplate><label><input type="radio" name="invoiceType" value="<%# Eval("InvoiceTypeID") %>"<%# Container.ItemIndex == 0 ? " checked=\"checked\"" : "" %> /><%# Eval("InvoiceTypeName") %></label> </ItemTemplate>
            </asp:Repeater>
            发票抬头：<input type="text" id="invoiceTitle" maxlength="100" />
        </div>
        <h3>商品清单 <a class="more" href="/Product/ShoppingCart.aspx">返回修改购物车</a></h3>
        <table class="cart" id="orderProducts">
            <tr><th>商品</th><th>单价</th><th>数量</th><th>小计</th><th>库存</th></tr>
            <asp:Repeater ID="rptProducts" runat="server" OnItemDataBound="rptProducts_ItemDataBound">
                <ItemTemplate>
                    <tr>
                        <td><a href="/Product/ProductDetail.aspx?productID=<%# ((DataViewRecord)Container.DataItem).GetValue<int>("Product.ProductID") %>"><%# HttpUtility.HtmlEncode(((DataViewRecord)Container.DataItem).ToSafeString("Product.ProductName")) %></a></td>
                        <td><%# ScManager.GetProductPrice((DataViewRecord)Container.DataItem) %></td>
                        <td><%# ScManager.GetProductNumber(((DataViewRecord)Container.DataItem).GetValue<int>("Product.ProductID")) %></td>
                        <td class="price">￥<%# CalcProductAmount((DataViewRecord)Container.DataItem).ToString("F2") %></td>
                        <td><asp:PlaceHolder ID="phNoInventory" runat="server"><span class="stock">库存不足</span></asp:PlaceHolder><asp:PlaceHolder ID="phHasInventory" runat="server">有货</asp:PlaceHolder></td>
                    </tr>
                    <asp:Repeater ID="rptProductGifts" runat="server">
                        <ItemTemplate><asp:PlaceHolder runat="server" Visible='<%# ScManager.CartHasGift(((DataViewRecord)Container.DataItem).GetValue<int>("ProductGift.GiftID")) %>'>
                            <tr class="cart-gift"><td>[赠品] <%# HttpUtility.HtmlEncode(((DataViewRecord)Container.DataItem).ToSafeString("Product.ProductName")) %></td><td>￥0.00</td><td><%# ((DataViewRecord)Container.DataItem).GetValue<int>("Total.GiftQuantity") %></td><td></td><td></td></tr>
                        </asp:PlaceHolder></ItemTemplate>
                    </asp:Repeater>
                </ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptShoppingCartGroup" runat="server" OnItemDataBound="rptShoppingCartGroup_ItemDataBound">
                <ItemTemplate>
                    <tr>
                        <td>组合：<%# HttpUtility.HtmlEncode(((ProductGroup)Container.DataItem).ProductGroupName) %></td>
                        <td>优惠￥<%# ((ProductGroup)Container.DataItem).GroupPrice.ToString("F2") %></td>
                        <td><%# ScManager.GetGroupNumber(((ProductGroup)Container.DataItem).ProductGroupID) %></td>
                        <td class="price">￥<%# ScManager.CalcGroupAmount(((ProductGroup)Container.DataItem).ProductGroupID).ToString("F2") %></td>
                        <td></td>
                    </tr>
                    <asp:Repeater ID="rptProduct" runat="server" OnItemDataBound="rptGroupProduct_ItemDataBound">
                        <ItemTemplate>
                            <tr class="cart-group-product">
                                <td><%# HttpUtility.HtmlEncode(((DataViewRecord)Container.DataItem).ToSafeString("Product.ProductName")) %></td>
                                <td>￥<%# ((DataViewRecord)Container.DataItem).GetValue<decimal>("Price").ToString("F2") %></td>
                                <td><%# ((DataViewRecord)Container.DataItem).GetValue<int>("ProductGroup.ProductQuantity") %></td>
                                <td></td>
                                <td><asp:PlaceHolder ID="phNoInventory" runat="server"><span class="stock">库存不足</span></asp:PlaceHolder><asp:PlaceHolder ID="phHasInventory" runat="server">有货</asp:PlaceHolder></td>
                            </tr>
                        </ItemTemplate>
                    </asp:Repeater>
                </ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptPromotionGifts" runat="server" OnItemDataBound="rptPromotionGifts_ItemDataBound">
                <ItemTemplate><asp:PlaceHolder runat="server" Visible='<%# ScManager.CartHasPromotionGift(((DataViewRecord)Container.DataItem).GetValue<int>("PromotionAction.PromotionActionID")) %>'>
                    <tr class="cart-gift">
                        <td>[换购] <%# HttpUtility.HtmlEncode(((DataViewRecord)Container.DataItem).ToSafeString("Product.ProductName")) %></td>
                        <td>￥<%# ((DataViewRecord)Container.DataItem).GetValue<decimal>("PromotionAction.SaleAmount").ToString("F2") %></td>
                        <td><%# ((DataViewRecord)Container.DataItem).GetValue<int>("PromotionAction.GiftProductQuantity") %></td>
                        <td></td>
                        <td><asp:PlaceHolder ID="phNoInventory" runat="server"><span class="stock">库存不足</span></asp:PlaceHolder><asp:PlaceHolder ID="phHasInventory" runat="server">有货</asp:PlaceHolder></td>
                    </tr>
                </asp:PlaceHolder></ItemTemplate>
            </asp:Repeater>
        </table>
        <div class="order-box" id="orderOptions">
            <p>送货时间：<select id="requestTime"><option>任何时间</option><option>只工作日送货</option><option>只双休日、假日送货</option></select>
                备注：<input type="text" id="requestContent" maxlength="200" /></p>
            <% if (UsePromotionCode) { %>
            <p>优惠券：<input type="text" id="promotionCode" maxlength="50" /> <input type="button" id="btnPromotionCode" value="使用" /> <span class="tip" id="promotionTip"></span></p>
            <% } %>
            <% if (CurrentBalance > 0) { %>
            <p>账户余额 ￥<span id="currentBalance"><%= CurrentBalance.ToString("F2") %></span>，本次使用：<input type="text" id="useBalance" size="8" value="0" /></p>
            <% } %>
        </div>
        <div class="cart-total" id="orderTotal" data-amount="<%= ScManager.CalcTotalAmount().ToString("F2") %>">
            商品金额：￥<%= ScManager.CalcTotalAmount().ToString("F2") %> + 运费：￥<span id="deliverFee">0.00</span>
            - 优惠：￥<span id="promotionAmount">0.00</span> - 余额：￥<span id="balanceAmount">0.00</span><br />
            应付金额：<span class="price">￥<span id="payAmount"><%= ScManager.CalcTotalAmount().ToString("F2") %></span></span>
        </div>
        <div class="cart-actions"><a href="#" class="checkout" id="btnSubmitOrder">提交订单</a></div>
    </div>
</asp:Content>
