/* Checks a value against a field rule of ElroVia.rules (memberRule.js): the rule's error text, or null when the value passes. */
ElroVia.valid = function (ruleSet, field, value) {
    var rule = ElroVia.rules[ruleSet][field];
    return rule[0].test(value || "") ? null : rule[1];
};
