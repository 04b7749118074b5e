/* The home page's focus ad: every few seconds the next entry of photos31 ([picture, title, link]) is shown in #focusViwer31,
   drawn as the first slide is (the link's href, the img's alt, the picture as the img's background). */
$(function () {
    if (typeof photos31 === "undefined" || photos31.length < 2) {
        return;
    }
    var index = 0;
    setInterval(function () {
        index = (index + 1) % photos31.length;
        $("#focusViwer31 a").attr("href", photos31[index][2]);
        $("#focusViwer31 img").attr("alt", photos31[index][1]).css("background-image", "url(" + photos31[index][0] + ")");
    }, 5000);
});
