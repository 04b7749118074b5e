/* The confirm-order page (#confirmOrder): the amount to pay from the products, the chosen deliver's fee, the coupon, the balance
   used and the CCB card discount; OrderWebService.CreateOrder creates the order, then SubmitOrder.aspx shows it. */
ElroVia.Order = {
    code: "",
    /* The coupon's value from ValidPromotionCode: an amount, or below 1 the rate of the product amount to pay. */
    coupon: 0,
    total: function () {
        var amount = parseFloat($("#orderTotal").data("amount")) || 0,
            fee = parseFloat($("input[name=deliver]:checked").data("fee")) || 0,
            coupon = ElroVia.Order.coupon > 0 && ElroVia.Order.coupon < 1 ? amount - amount * ElroVia.Order.coupon : ElroVia.Order.coupon,
            ccb = $("input[name=paymentType]:checked").val() === "15" ? parseFloat($("#ccbDiscount").data("amount")) || 0 : 0,
            balance = parseFloat($("#useBalance").val()) || 0;
        $("#deliverFee").text(fee.toFixed(2));
        $("#promotionAmount").text((coupon + ccb).toFixed(2));
        $("#balanceAmount").text(balance.toFixed(2));
        $("#payAmount").text(Math.max(amount + fee - coupon - ccb - balance, 0).toFixed(2));
    }
};

$(function () {
    ElroVia.Order.total();
    $(document).on("orderchange", ElroVia.Order.total);
    $("#confirmOrder").on("change", "input[name=deliver], input[name=paymentType], #useBalance", ElroVia.Order.total);
    $("#btnPromotionCode").click(function () {
        var code = $.trim($("#promotionCode").val());
        ElroVia.callService("OrderWebService", "ValidPromotionCode", { code: code }, function (d) {
            ElroVia.Order.code = code;
            ElroVia.Order.coupon = d;
            $("#promotionTip").text("优惠券可以使用");
            ElroVia.Order.total();
        }, function (message) {
            ElroVia.Order.code = "";
            ElroVia.Order.coupon = 0;
            $("#promotionTip").text(message);
            ElroVia.Order.total();
        });
    });
    $("#btnSubmitOrder").click(function () {
        var address = $("#addressView").data("address-id"), deliver = $("input[name=deliver]:checked").val(),
            payment = $("input[name=paymentType]:checked").val();
        if (!address || !deliver || !payment) {
            alert(!address ? "请填写并保存收货地址" : !deliver ? "请选择配送方式" : "请选择支付方式");
            return false;
        }
        ElroVia.callService("OrderWebService", "CreateOrder", {
            paymentType: parseInt(payment, 10), userAddress: address, deliverID: parseInt(deliver, 10),
            requestTime: $("#requestTime").val(), requestContent: $("#requestContent").val(),
            useBalance: parseFloat($("#useBalance").val()) || 0, code: ElroVia.Order.code, useInvoice: $("#useInvoice").prop("checked"),
            invoiceType: parseInt($("input[name=invoiceType]:checked").val(), 10) || 0, invoiceTitle: $("#invoiceTitle").val()
        }, function (orderID) {
            location.href = "/Product/SubmitOrder.aspx?id=" + orderID;
        }, function (message) {
            alert(message);
        });
        return false;
    });
});
