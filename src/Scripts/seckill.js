/* The sec-kill page (#secKill): SecKillWebService.CheckSecKill, then the captcha frame (SecKillListNoLogin.aspx?sid=&prid=), whose
   answer goes to PromotionSeckillCalVal.aspx; answered right, the product goes to the cart (set=addsec) in the whole window; answered wrong, a new sum is shown. */
$(function () {
    $("#btnSecKill").click(function () {
        var productId = $("#secKill").data("product-id"), secKillId = $("#secKill").data("seckill-id");
        ElroVia.callService("SecKillWebService", "CheckSecKill", { productId: productId, secKillId: secKillId }, function (answer) {
            if (answer != "ok") {
                alert(answer);
                return;
            }
            $("#secKillFrame").attr("src", "/Promotion/SecKillListNoLogin.aspx?sid=" + secKillId + "&prid=" + productId).show();
        }, alert);
    });
    $("#calRefresh").click(function () {
        $("#calImage").attr("src", "/ValiCode.aspx?t=" + new Date().getTime());
        return false;
    });
    $("#btnCalResult").click(function () {
        $.post("/Promotion/PromotionSeckillCalVal.aspx", { calResult: $.trim($("#calResult").val()) }, function (answer) {
            if (answer == "ok") {
                var query = function (name) {
                    return (location.search.match(new RegExp("[?&]" + name + "=(\\d+)")) || [0, 0])[1];
                };
                top.location.href = "/Product/ShoppingCart.aspx?set=addsec&id=" + query("prid") + "&secKillId=" + query("sid");
            } else {
                $("#calTip").text("答案不对，请重新计算");
                $("#calRefresh").click();
            }
        }, "text");
    });
});
