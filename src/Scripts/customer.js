/* Member center: points and balance with the prepaid card top-up (MyPoint), removing favourites (WishList). */
$(function () {
    var showAccount = function () {
        ElroVia.callService("UserInfoWebService", "GetOneUserInfo", { userID: parseInt(ElroVia.cookie("UserID"), 10) || 0, userName: ElroVia.cookie("DalravikMember") }, function (d) {
            $("#currScore").text(d.result[0].CurrSocer);
            $("#balance").text(d.result[0].Balance);
        });
    };
    if ($("#myAccount").length) {
        showAccount();
    }

    $("#btnRecharge").click(function () {
        ElroVia.callService("UserInfoWebService", "InsertBalanceRecord", { type: 1, cardID: $("#cardID").val() }, function (d) {
            var table = $("#balanceRecords").show();
            table.find("tr:gt(0)").remove();
            $.each(d.modelResult, function (i, record) {
                table.append($("<tr/>").append($("<td/>").text(record.UseAmount), $("<td/>").text(record.AfterAmount)));
            });
            $("#rechargeTip").text("充值成功");
            showAccount();
        }, function (message) {
            $("#rechargeTip").text(message);
        });
    });

    var deleteFavorites = function (productIDs) {
        if (productIDs) {
            ElroVia.callService("ProductWebService", "DeleteFavorites", { productIDs: productIDs }, function () {
                location.reload();
            }, function (message) {
                $("#favoriteTip").text(message);
            });
        }
    };
    $("#favoriteList").on("click", ".deleteFavorite", function () {
        deleteFavorites($(this).attr("data-id"));
        return false;
    });
    $("#btnDeleteFavorites").click(function () {
        deleteFavorites($(".favorite:checked").map(function () { return this.value; }).get().join(","));
    });
    $("#checkAllFavorites").click(function () {
        $(".favorite").prop("checked", this.checked);
    });
});
