/* The home page's recharge box: the face value chosen (the option's text) and the phone number go to the recharge confirm page. */
$(function () {
    $("#btnRecharge").click(function () {
        var tel = $.trim($("#rechargePhone").val());
        if ($("#rechargeStatus").val() !== "Y") {
            alert("手机充值暂停服务");
            return false;
        }
        if (!tel) {
            alert("请输入手机号码");
            return false;
        }
        location.href = "/Product/RechargeConfirmOrder.aspx?pid=" + encodeURIComponent($("#rechargeAmount option:selected").text())
            + "&tel=" + encodeURIComponent(tel);
        return false;
    });
});
