/* Comment.aspx: a member who bought the product within a month comments on it (ValidateIsBuy, then AddProductComment);
   Consulting.aspx: anyone asks a question (AddProductFeedBack). */
$(function () {
    var form = $("#feedback"), productID = form.data("product-id");
    function show(message) {
        $("#message").text(message);
    }
    $("#btnComment").click(function () {
        var userID = form.data("user-id");
        if ($.trim($("#commentContent").val()) === "") {
            show("请填写评论内容");
            return;
        }
        ElroVia.callService("ProductWebService", "ValidateIsBuy", { productID: productID, userID: userID }, function (bought) {
            if (bought <= 0) {
                show("您一个月内没有购买过该商品，不能发表评论");
                return;
            }
            ElroVia.callService("ProductWebService", "AddProductComment", {
                productID: productID, rankRate: parseInt($("#rankRate").val(), 10), CommentTitle: $("#commentTitle").val(),
                CommentContent: $("#commentContent").val(), UserID: userID, UserName: encodeURIComponent(String(form.data("user-name"))), ReplyID: 0
            }, function (count) {
                show(count > 0 ? "评论已发表，谢谢！" : "评论未能发表");
            }, show);
        }, show);
    });
    $("#btnFeedBack").click(function () {
        if ($.trim($("#feedbackContent").val()) === "") {
            show("请填写咨询内容");
            return;
        }
        ElroVia.callService("ProductWebService", "AddProductFeedBack", {
            productID: productID, userMail: $("#userMail").val(), nickName: $("#nickName").val(), content: $("#feedbackContent").val()
        }, function (count) {
            show(count > 0 ? "咨询已提交，我们会尽快回复您" : "咨询未能提交");
        }, show);
    });
});
