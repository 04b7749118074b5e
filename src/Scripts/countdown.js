/* Count-downs of the promotion, group-buy and sec-kill pages: each span.countdown counts down to its data-date from the server's
   time in data-now (both yyyy/MM/dd HH:mm:ss). */
$(function () {
    $("span.countdown").each(function () {
        var $span = $(this), end = new Date($span.data("date")).getTime(), offset = new Date($span.data("now")).getTime() - new Date().getTime();
        var tick = function () {
            var left = Math.max(0, Math.floor((end - new Date().getTime() - offset) / 1000));
            $span.text(Math.floor(left / 86400) + "天" + Math.floor(left % 86400 / 3600) + "时" + Math.floor(left % 3600 / 60) + "分" + left % 60 + "秒");
            if (left > 0) {
                setTimeout(tick, 1000);
            }
        };
        tick();
    });
});
