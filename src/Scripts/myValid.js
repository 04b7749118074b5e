/* The fields of the member forms: an input with data-rule="field" is checked against that memberRule, one with data-same="id"
   against the input of that id; the error is shown in the field's .tip. ElroVia.checkForm(form) checks all, true when they pass. */
ElroVia.checkField = function (input) {
    var $input = $(input), rule = $input.data("rule"), same = $input.data("same"), error = null;
    if (rule) {
        error = ElroVia.valid("memberRule", rule, $input.val());
    } else if (same && $input.val() !== $("#" + same).val()) {
        error = "两次输入的密码不一致";
    }
    $input.nextAll(".tip").first().text(error || "");
    return !error;
};

ElroVia.checkForm = function (form) {
    var passed = true;
    $(form).find("[data-rule],[data-same]").each(function () {
        passed = ElroVia.checkField(this) && passed;
    });
    return passed;
};

$(function () {
    $(document).on("blur", "[data-rule],[data-same]", function () {
        ElroVia.checkField(this);
    });
});
