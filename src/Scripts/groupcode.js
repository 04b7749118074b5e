/* Ordering a group purchase with its voucher code (#gpasOrder of the group-buy page): GroupBuyWebService.ValidateGroupCode finds the
   code's group purchase, OrderWebService checks the code (ValidGpasVoucherCode) and the saved address (ValidGpasAddressArea, on
   orderAddress.js's "orderchange") and creates the order (CreateGroupOrder). */
$(function () {
    var $order = $("#gpasOrder");
    if (!$order.length) {
        return;
    }
    var tip = function (id) {
        return function (message) {
            $(id).text(message);
        };
    };
    $("#btnGroupCode").click(function () {
        var code = $.trim($("#groupCode").val());
        $("#gpasForm").hide();
        ElroVia.callService("GroupBuyWebService", "ValidateGroupCode", { code: code }, function (d) {
            if (!d.Val.number) {
                $("#groupCodeTip").text("团购券无效或已使用");
                return;
            }
            ElroVia.callService("OrderWebService", "ValidGpasVoucherCode", { groupPurchaseID: d.Val.groupID, code: code }, function (discount) {
                $order.data({ gpas: d.Val.groupID, code: code });
                $("#groupCodeTip").text("");
                $("#gpasNumber").text(d.Val.number);
                $("#gpasDiscount").text(discount.toFixed(2));
                $("#gpasForm").show();
            }, tip("#groupCodeTip"));
        }, tip("#groupCodeTip"));
    });
    $(document).on("orderchange", function () {
        $("#gpasAddressTip").text("");
        ElroVia.callService("OrderWebService", "ValidGpasAddressArea", { groupPurchaseID: $order.data("gpas"), addressId: $("#addressView").data("address-id") },
            function (fee) {
                $("#gpasDeliverFee").text(fee.toFixed(2));
            }, tip("#gpasAddressTip"));
    });
    $("#btnGroupOrder").click(function () {
        var address = $("#addressView").data("address-id");
        if (!address) {
            $("#gpasAddressTip").text("请先保存收货地址");
            return;
        }
        ElroVia.callService("OrderWebService", "CreateGroupOrder", { groupPurchaseID: $order.data("gpas"), voucherCode: $order.data("code"), userAddress: address,
            paymentType: parseInt($("input[name=gpasPaymentType]:checked").val(), 10), requestTime: $("#requestTime").val(), requestContent: $("#requestContent").val()
        }, function (orderID) {
            location.href = "/Product/SubmitOrder.aspx?id=" + orderID;
        }, tip("#gpasAddressTip"));
    });
});
