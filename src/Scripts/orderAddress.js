/* The address block of the confirm-order page (#orderAddress: AddressView or AddressEditor html from OrderWebService) and the
   delivers with their fees to the chosen address (#deliverAndFee); the area selects come from readAreas.js. */
ElroVia.OrderAddress = {
    fail: function (message) {
        alert(message);
    },
    /* Shows an address (its AddressView html), then the delivers and fees to it. */
    show: function (html) {
        $("#orderAddress").html(html);
        ElroVia.callService("OrderWebService", "GetDeliverAndFeeHtml", { addressID: $("#addressView").data("address-id") }, function (fees) {
            $("#deliverAndFee").html(fees);
            $(document).trigger("orderchange");
        }, ElroVia.OrderAddress.fail);
    },
    /* Fills the editor's area selects; bind: the editor came after the page loaded, so its selects need their handlers. */
    init: function (bind) {
        ElroVia.areas($("#addressForm").data("area"));
        if (bind) {
            $("#province").change(function () {
                ElroVia.childAreas(this.value, 2, "#city", "#district");
            });
            $("#city").change(function () {
                ElroVia.childAreas(this.value, 3, "#district");
            });
        }
    }
};

$(function () {
    if ($("#addressForm").length) {
        ElroVia.OrderAddress.init(false);
    }
    $("#orderAddress").on("click", "#btnEditAddress", function () {
        ElroVia.callService("OrderWebService", "GetAddressEditHtml", { addressID: $("#addressView").data("address-id") }, function (html) {
            $("#orderAddress").html(html);
            ElroVia.OrderAddress.init(true);
        }, ElroVia.OrderAddress.fail);
        return false;
    });
    $("#orderAddress").on("change", "input[name=addressID]", function () {
        var addressID = parseInt(this.value, 10);
        if (addressID > 0) {
            ElroVia.callService("OrderWebService", "GetAddressViewHtml", { addressID: addressID }, ElroVia.OrderAddress.show, ElroVia.OrderAddress.fail);
        } else {
            $("#addressForm").data("id", 0).find("input[type=text]").val("");
        }
    });
    $("#orderAddress").on("click", "#btnSaveAddress", function () {
        var addressID = parseInt($("#addressForm").data("id"), 10) || 0;
        var params = {
            title: $("#addressTitle").val(), realName: $.trim($("#realName").val()), areaID: parseInt($("#district").val(), 10) || 0,
            address: $.trim($("#address").val()), telephone: $.trim($("#telephone").val()), cellphone: $.trim($("#cellphone").val()),
            zipCode: $("#zipCode").val(), email: $("#email").val()
        };
        if (!params.realName || !params.areaID || !params.address || !(params.telephone || params.cellphone)) {
            $("#addressTip").text("请填写收货人、所在地区、详细地址和电话或手机");
            return;
        }
        if (addressID > 0) {
            params.addressID = addressID;
        }
        ElroVia.callService("OrderWebService", addressID > 0 ? "UpdateAddress" : "CreateAddress", params, ElroVia.OrderAddress.show, ElroVia.OrderAddress.fail);
    });
});
