/* The mini cart (#topShopCart) and the cart page (#shopCartDetail): changes through ShopCartWebService without reloading. */
ElroVia.ShopCart = {
    /* Calls a method that answers the mini cart's html and puts it in place. */
    top: function (method, params) {
        ElroVia.callService("ShopCartWebService", method, params, function (html) {
            $("#topShopCart").replaceWith(html);
        }, function (message) {
            alert(message);
        });
    },
    /* Adds num of a product to the cart (the product pages' buttons may call it too). */
    addProduct: function (productID, num) {
        ElroVia.ShopCart.top("AddTopProductNum", { productID: productID, num: num });
    },
    /* Calls a method that answers the cart page's html, then refreshes the mini cart. */
    detail: function (method, params) {
        ElroVia.callService("ShopCartWebService", method, params, function (html) {
            $("#shopCartDetail").replaceWith(html);
            ElroVia.ShopCart.top("GetTopShopCartHtml", {});
        }, function (message) {
            alert(message);
            ElroVia.ShopCart.detail("GetShopCartHtml", {});
        });
    }
};

$(document).on("click", "#topShopCart a.top-add", function () {
    ElroVia.ShopCart.addProduct($(this).closest("li").data("product-id"), 1);
    return false;
});
$(document).on("click", "#topShopCart a.top-delete", function () {
    ElroVia.ShopCart.top("DeleteTopProduct", { productID: $(this).closest("li").data("product-id") });
    return false;
});
$(document).on("change", "#shopCartDetail input.qty", function () {
    var num = parseInt($(this).val(), 10) || 0;
    if ($(this).data("product-id")) {
        ElroVia.ShopCart.detail("UpdateShopCartProductNum", { productID: $(this).data("product-id"), num: num });
    } else {
        ElroVia.ShopCart.detail("UpdateShopCartGroupNum", { groupID: $(this).data("group-id"), num: num });
    }
});
$(document).on("click", "#btnPromotionCode", function () {
    location.href = "/Product/ShoppingCart.aspx?set=add_promotioncode&proCode=" + encodeURIComponent($("#promotionCode").val());
});
