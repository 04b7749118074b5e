/* The recharge confirm page (#rechargeOrder): OrderWebService.CreateRechargeOrder creates the order of the recharge product for the
   phone number with the chosen payment type, then SubmitOrder.aspx shows it. */
$(function () {
    $("#btnRechargeOrder").click(function () {
        var $order = $("#rechargeOrder"), payment = $("input[name=paymentType]:checked").val();
        if (!payment) {
            alert("请选择支付方式");
            return false;
        }
        ElroVia.callService("OrderWebService", "CreateRechargeOrder", {
            productID: parseInt($order.attr("data-product-id"), 10), collPhone: $order.attr("data-phone"), paymentType: parseInt(payment, 10),
            requestContent: $("#requestContent").val()
        }, function (orderID) {
            location.href = "/Product/SubmitOrder.aspx?id=" + orderID;
        }, function (message) {
            alert(message);
        });
        return false;
    });
});
