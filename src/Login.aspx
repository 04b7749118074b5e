<%@ Page Title="会员登录" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="ElroVia.Login" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefCommendRegister" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <h2>会员登录</h2>
        <div class="member-form" id="loginForm" data-back-url="<%= HttpUtility.HtmlAttributeEncode(BackUrl) %>">
            <p><label for="userName">用户名/邮箱：</label><input type="text" id="userName" data-rule="userName" maxlength="100" /><span class="tip"></span></p>
            <p><label for="password">密码：</label><input type="password" id="password" data-rule="password" maxlength="16" /><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnLogin" class="btn" value="登录" /><span class="tip" id="loginTip"></span></p>
            <% string returnQuery = string.IsNullOrEmpty(Request.QueryString["ReturnUrl"]) ? "" : "?ReturnUrl=" + HttpUtility.UrlEncode(Request.QueryString["ReturnUrl"]); %>
            <p><label></label><a href="/Register.aspx<%= returnQuery %>">免费注册</a> | <a href="#retrieveForm" id="showRetrieve">忘记密码？</a>
                | <a id="alipayLogin" href="/Jointlogin/Alipay/Login.aspx<%= returnQuery %>">支付宝账号登录</a></p>
        </div>
        <div class="member-form" id="retrieveForm" style="display: none;">
            <h3>找回密码</h3>
            <p><label for="nameOrMail">用户名/邮箱：</label><input type="text" id="nameOrMail" maxlength="100" /><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnRetrieve" class="btn" value="发送重置密码邮件" /><span class="tip" id="retrieveTip"></span></p>
        </div>
    </div>
</asp:Content>
