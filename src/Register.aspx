<%@ Page Title="用户注册" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="ElroVia.Register" %>
<%@ Register Assembly="Stubs" Namespace="SuperAuthenticationCode.ServerControl" TagPrefix="sac" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <link href="/Styles/member.css" rel="stylesheet" type="text/css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <h2>新用户注册</h2>
        <div class="member-form" id="registerForm" data-back-url="<%= HttpUtility.HtmlAttributeEncode(BackUrl) %>">
            <p><label for="userName">用户名：</label><input type="text" id="userName" data-rule="userName" maxlength="20" /><span class="tip"></span></p>
            <p><label for="password">密码：</label><input type="password" id="password" data-rule="password" maxlength="16" /><span class="tip"></span></p>
            <p><label for="password2">确认密码：</label><input type="password" id="password2" data-same="password" maxlength="16" /><span class="tip"></span></p>
            <p><label for="email">邮箱：</label><input type="text" id="email" data-rule="email" maxlength="100" /><span class="tip"></span></p>
            <p><label for="vldcode">验证码：</label><input type="text" id="vldcode" class="short" maxlength="4" />
                <sac:AuthenticationCode ID="AuthenticationCode1" runat="server" CssClass="vldimg" /> <a href="/Register.aspx<%= Request.Url.Query %>">看不清？换一张</a><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnRegister" class="btn" value="注册" /><span class="tip" id="registerTip"></span></p>
            <p><label></label>已有账号？<a href="/Login.aspx">请登录</a></p>
        </div>
    </div>
</asp:Content>
