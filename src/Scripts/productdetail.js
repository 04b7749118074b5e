/* ProductDetail.aspx: records the visit in the Browse cookie ("id,id,...," newest first, at most 10), lists the products
   of the same category (ProductWebService.GetSameCategoryProduct), and its buttons: cart, bundle, wish list. */
$(function () {
    var detail = $("#productDetail"), productID = detail.data("product-id");
    var match = document.cookie.match(/(?:^|; )Browse=([^;]*)/);
    var ids = $.grep(match ? decodeURIComponent(match[1]).split(",") : [], function (id) {
        return id !== "" && id !== String(productID);
    });
    ids.unshift(productID);
    document.cookie = "Browse=" + encodeURIComponent(ids.slice(0, 10).join(",") + ",") + "; path=/; max-age=2592000";

    ElroVia.callService("ProductWebService", "GetSameCategoryProduct", { categoryID: detail.data("category-id"), size: 5, productID: productID }, function (d) {
        $.each(d.pList, function (i, p) {
            $("<li>").append($("<a>").attr("href", "/Product/ProductDetail.aspx?productID=" + p.productID)
                .append($("<img>").attr("src", p.imgPath), $("<br>"), document.createTextNode(p.productName)))
                .append($("<br>"), $("<span class='price'>").text("￥" + p.salePrice.toFixed(2))).appendTo("#sameCategory");
        });
    });

    $("#btnAddCart").click(function () {
        ElroVia.ShopCart.addProduct(productID, parseInt($("#buyNum").val(), 10) || 1);
    });
    $(".add-group").click(function () {
        ElroVia.ShopCart.top("AddTopGroupNum", { groupID: $(this).data("group-id"), num: 1 });
    });
    $("#btnFavorite").click(function () {
        ElroVia.callService("ProductWebService", "AddFavorites", { productID: productID }, function () {
            alert("已加入收藏夹");
        }, function (message) {
            alert(message);
        });
    });
});
