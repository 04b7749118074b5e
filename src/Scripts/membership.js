/* The member pages: register, log in, find and set a password, change it, personal info, addresses and e-mail verification.
   Each part works when its form is on the page. */
ElroVia.member = function (method, params, tip, success) {
    ElroVia.callService("MemberWebService", method, params, success, function (message) {
        $("#" + tip).text(message);
    });
};

ElroVia.userInfo = function (method, params, tip, success) {
    ElroVia.callService("UserInfoWebService", method, params, success, function (message) {
        $("#" + tip).text(message);
    });
};

$(function () {
    // Enter in a member form presses its button instead of posting the page.
    $(".member-form").on("keydown", "input", function (e) {
        if (e.which === 13) {
            e.preventDefault();
            $(e.delegateTarget).find(".btn").first().click();
        }
    });

    $("#registerForm #userName").blur(function () {
        var input = $(this);
        ElroVia.member("ExitUser", { userName: input.val() }, "registerTip", function (exists) {
            if (exists) {
                input.nextAll(".tip").first().text("该用户名已被注册");
            }
        });
    });

    $("#btnRegister").click(function () {
        var form = $("#registerForm");
        if (!ElroVia.checkForm(form)) {
            return;
        }
        var go = function () {
            location.href = /[?&]ReturnUrl=/i.test(location.search) ? form.data("backUrl") : "/Customer/RegisterSuccess.aspx";
        };
        ElroVia.member("Register", { userName: $("#userName").val(), password: $("#password").val(), email: $("#email").val(), vldcodeinput: $("#vldcode").val() }, "registerTip", function (d) {
            if (d === 0) {
                ElroVia.callService("MemberWebService", "WriteCPSUser", {}, go, go);
            } else {
                $("#registerTip").text(d === 1 ? "用户名或邮箱已被注册" : "验证码错误");
            }
        });
    });

    $("#btnLogin").click(function () {
        if (ElroVia.checkForm("#loginForm")) {
            ElroVia.member("Signup", { userName: $("#userName").val(), password: $("#password").val() }, "loginTip", function (d) {
                if (d) {
                    location.href = $("#loginForm").data("backUrl") || "/";
                } else {
                    $("#loginTip").text("用户名或密码错误");
                }
            });
        }
    });

    $("#showRetrieve").click(function () {
        $("#retrieveForm").show();
        return false;
    });

    $("#btnRetrieve").click(function () {
        ElroVia.userInfo("UserRetrievePassword", { nameORmail: $("#nameOrMail").val() }, "retrieveTip", function (nameOrMail) {
            $("#retrieveTip").text(nameOrMail ? "重置密码的邮件已发送到 " + nameOrMail + " 的注册邮箱，请在7天内设置新密码" : "没有找到这个用户名或邮箱");
        });
    });

    $("#btnChangePassword").click(function () {
        if (ElroVia.checkForm("#changePasswordForm")) {
            ElroVia.member("ChangePassword", { oldPassword: $("#oldPassword").val(), newPassword: $("#password").val() }, "changePasswordTip", function (d) {
                $("#changePasswordTip").text(d ? "密码修改成功" : "原密码错误");
            });
        }
    });

    $("#btnSetPassword").click(function () {
        if (ElroVia.checkForm("#setPasswordForm")) {
            ElroVia.member("SetNewPassword", { newPassword: $("#password").val(), guID: $("#setPasswordForm").data("guid") }, "setPasswordTip", function (d) {
                $("#setPasswordTip").html(d ? "新密码设置成功，请<a href=\"/Login.aspx\">登录</a>" : "链接已失效，请重新找回密码");
            });
        }
    });

    $("#btnSendActivation").click(function () {
        ElroVia.userInfo("SendUserActivationMail", {}, "activationTip", function () {
            $("#activationTip").text("验证邮件已发送，请查收");
        });
    });

    // Personal info (PersonalInfo, and the short form of RegisterSuccess): fields not on the page keep their values.
    var info = null;
    if ($("#personalForm").length) {
        ElroVia.userInfo("GetOneUserInfo", { userID: parseInt(ElroVia.cookie("UserID"), 10) || 0, userName: ElroVia.cookie("DalravikMember") }, "saveInfoTip", function (d) {
            info = d.result[0];
            $("#userNameText").text(info.UserName);
            $("#emailText").text(info.UserEmail);
            $.each(["RealName", "Birthday", "Address", "ZipCode", "Telephone", "Cellphone", "RecommendUser"], function (i, name) {
                $("#" + name.charAt(0).toLowerCase() + name.substring(1)).val(info[name]);
            });
            $("input[name=sex][value=" + info.Sex + "]").prop("checked", true);
            $("#isDefault").prop("checked", info.IsDefault === "True");
            if ($("#province").length) {
                ElroVia.areas(info.AreaID);
            }
        });
    }

    $("#btnSaveInfo").click(function () {
        var value = function (id, old) {
            return $("#" + id).length ? $("#" + id).val() : old;
        };
        ElroVia.userInfo("PerfectUserInfo", {
            userName: ElroVia.cookie("DalravikMember"), sex: parseInt($("input[name=sex]:checked").val() || info.Sex, 10), birthday: value("birthday", info.Birthday) || null,
            recommendUser: value("recommendUser", info.RecommendUser), userType: parseInt(info.UserType, 10), realName: value("realName", info.RealName),
            areaID: parseInt(value("district", info.AreaID), 10) || 0, address: value("address", info.Address), telephone: value("telephone", info.Telephone),
            cellPhone: value("cellphone", info.Cellphone), zipCode: value("zipCode", info.ZipCode), isDefault: $("#isDefault").length ? $("#isDefault").prop("checked") : null
        }, "saveInfoTip", function () {
            if ($("#personalForm").data("successUrl")) {
                location.href = $("#personalForm").data("successUrl");
            } else {
                $("#saveInfoTip").text("保存成功");
            }
        });
    });

    // Addresses (ShippingInfo): the list's rows carry their address in data- attributes.
    var addressForm = $("#addressForm");
    if (addressForm.length) {
        ElroVia.areas(0);
    }
    var fields = { addressTitle: "data-title", realName: "data-name", address: "data-address", zipCode: "data-zip", telephone: "data-tel", cellphone: "data-mobile", email: "data-email" };

    $("#addressList").on("click", ".editAddress", function () {
        var row = $(this).closest("tr");
        $.each(fields, function (id, attribute) {
            $("#" + id).val(row.attr(attribute));
        });
        $("#isDefault").prop("checked", row.attr("data-default") === "1");
        addressForm.data("id", row.attr("data-id"));
        $("#addressFormTitle").text("修改收货地址");
        ElroVia.areas(row.attr("data-area"));
    });

    $("#btnNewAddress").click(function () {
        addressForm.find("input[type=text]").val("");
        $("#isDefault").prop("checked", false);
        addressForm.data("id", 0);
        $("#addressFormTitle").text("新增收货地址");
        ElroVia.areas(0);
    });

    $("#addressList").on("click", ".deleteAddress", function () {
        if (confirm("确定删除这个收货地址吗？")) {
            ElroVia.userInfo("DeleteUserAddress", { userAddressID: parseInt($(this).closest("tr").attr("data-id"), 10) }, "addressTip", function () {
                location.reload();
            });
        }
        return false;
    });

    $("#btnSaveAddress").click(function () {
        ElroVia.userInfo("ADDUserAddress", {
            userID: parseInt(ElroVia.cookie("UserID"), 10) || 0, zipCode: $("#zipCode").val(), address: $("#address").val(), AddressTitle: $("#addressTitle").val(),
            AreaID: parseInt($("#district").val(), 10) || 0, cellPhone: $("#cellphone").val(), isDefault: $("#isDefault").prop("checked"), realName: $("#realName").val(),
            telePhone: $("#telephone").val(), userAddressID: parseInt(addressForm.data("id"), 10) || 0, email: $("#email").val()
        }, "addressTip", function () {
            location.reload();
        });
    });
});
