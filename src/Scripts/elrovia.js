/* ElroVia site script: the site paths (FwkJs/DalravikConfig.ashx registers them) and the JSON call of the ASMX web services. Needs jQuery. */
var ElroVia = {
    Fwk: { Site: { instance: { paths: {}, registerSitePath: function (name, path) { this.paths[name] = path; } } } }
};

/* Posts params as JSON to WebService/<service>.asmx/<method>; success gets the answer's d, failure the error message. */
ElroVia.callService = function (service, method, params, success, failure) {
    $.ajax({
        type: "POST",
        url: ElroVia.Fwk.Site.instance.paths.WebService + service + ".asmx/" + method,
        contentType: "application/json; charset=utf-8",
        data: JSON.stringify(params || {}),
        dataType: "json",
        success: function (result) {
            if (success) {
                success(result.d);
            }
        },
        error: function (xhr) {
            var message = xhr.statusText;
            try {
                message = JSON.parse(xhr.responseText).Message;
            } catch (e) {
            }
            if (failure) {
                failure(message);
            }
        }
    });
};

/* The raw value of a cookie of the site ("" when there is none). */
ElroVia.cookie = function (name) {
    var match = document.cookie.match(new RegExp("(?:^|; )" + name + "=([^;]*)"));
    return match ? match[1] : "";
};
