/* The girl contest: a member votes for the entrant of the page; the GirlVote cookie keeps the entrants voted for in this browser until logout. */
$(function () {
    $("#btnVote").click(function () {
        var beautyID = $(this).data("beautyId");
        var cookie = document.cookie.match(/(?:^|; )GirlVote=([^;]*)/);
        var voted = cookie ? cookie[1].split("|") : [];
        if ($.inArray(String(beautyID), voted) >= 0) {
            alert("您已经为她投过票了");
            return;
        }
        ElroVia.callService("GirlWebService", "UserVote", { beautyID: beautyID }, function () {
            voted.push(beautyID);
            document.cookie = "GirlVote=" + voted.join("|") + "; path=/";
            $("#voteNum").text(parseInt($("#voteNum").text(), 10) + 1);
            alert("投票成功，谢谢您的支持！");
        }, function (message) {
            alert(message);
        });
    });
});
