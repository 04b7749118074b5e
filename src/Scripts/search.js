/* Search.aspx: search within the results (the current search with inKeyword set, from its first page). */
$(function () {
    $("#btnInSearch").click(function () {
        var query = $.grep(location.search.substring(1).split("&"), function (pair) {
            return pair !== "" && !/^(inKeyword|pageID)=/i.test(pair);
        });
        query.push("inKeyword=" + encodeURIComponent($("#inKeyword").val()));
        location.href = location.pathname + "?" + query.join("&");
    });
    $("#inKeyword").keydown(function (e) {
        if (e.keyCode === 13) {
            $("#btnInSearch").click();
            return false;
        }
    });
});
