/* The member's order list: search by product name or order id, cancel an unpaid order (OrderWebService.CancelOrder). */
$(function () {
    var search = function (queryType) {
        var text = $.trim($("#orderSearch").val());
        if (queryType === 2 && !/^\d+$/.test(text)) {
            alert("请输入订单号");
            return;
        }
        location.href = "/Customer/OrderList.aspx?Type=0&queryType=" + queryType + "&Name=" + encodeURIComponent(text);
    };
    $("#btnSearchName").click(function () {
        search(1);
    });
    $("#btnSearchID").click(function () {
        search(2);
    });
    $("#orderList").on("click", ".cancelOrder", function () {
        if (confirm("确定要取消这个订单吗？")) {
            ElroVia.callService("OrderWebService", "CancelOrder", { orderID: $(this).closest("tr").data("order-id") }, function (d) {
                if (d > 0) {
                    location.reload();
                } else {
                    alert("该订单不能取消");
                }
            }, function (message) {
                alert(message);
            });
        }
        return false;
    });
});
