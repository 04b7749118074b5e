/* The province, city and district selects (#province, #city, #district) from AreasWebService. ElroVia.areas(areaID) fills them
   around that area (0: the first province); changing a select loads the levels below it. */
ElroVia.fillAreas = function (select, list, selected) {
    var $select = $(select).empty();
    $.each(list, function (i, area) {
        $select.append($("<option/>").val(area.AreaID).text(area.AreaName));
    });
    $select.val(selected);
};

ElroVia.areas = function (areaID) {
    ElroVia.callService("AreasWebService", "GetAreaLevelData", { areaID: parseInt(areaID, 10) || 0 }, function (d) {
        ElroVia.fillAreas("#province", d.Val.proList, d.Val.hidProID);
        ElroVia.fillAreas("#city", d.Val.cityList, d.Val.hidCityID);
        ElroVia.fillAreas("#district", d.Val.districtList, d.Val.hidDistrictID);
    });
};

ElroVia.childAreas = function (parentID, level, select, next) {
    ElroVia.callService("AreasWebService", "GetAreas", { parentID: parseInt(parentID, 10) || 0, level: level }, function (d) {
        ElroVia.fillAreas(select, d.Val, d.Val.length ? d.Val[0].AreaID : null);
        if (next) {
            ElroVia.childAreas($(select).val(), level + 1, next);
        }
    });
};

$(function () {
    $("#province").change(function () {
        ElroVia.childAreas(this.value, 2, "#city", "#district");
    });
    $("#city").change(function () {
        ElroVia.childAreas(this.value, 3, "#district");
    });
});
