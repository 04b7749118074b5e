/* Rules of the member fields, one a line: "field": [/pattern/, "error"]. The page scripts check them (ElroVia.valid) and the
   server's Dalravik.Framework.ValidManager.ValidManager.GetRule("memberRule", field) reads this same file. */
ElroVia.rules = {
    memberRule: {
        "userName": [/^([A-Za-z0-9_\u4e00-\u9fa5]{2,20}|[A-Za-z0-9_.-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+)$/, "用户名为2-20位字母、数字、下划线或汉字"],
        "password": [/^\S{6,40}$/, "密码为6-40位字符，不能有空格"],
        "email": [/^[A-Za-z0-9_.-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$/, "请填写正确的邮箱地址"]
    }
};
