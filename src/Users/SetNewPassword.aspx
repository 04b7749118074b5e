<%@ Page Title="设置新密码" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="../SetNewPassword.aspx.cs" Inherits="ElroVia.SetNewPassword" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefCommendRegister" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <h2>设置新密码</h2>
        <% if (guID != null) { %>
        <div class="member-form" id="setPasswordForm" data-guid="<%= guID %>">
            <p><label for="password">新密码：</label><input type="password" id="password" data-rule="password" maxlength="16" /><span class="tip"></span></p>
            <p><label for="password2">确认新密码：</label><input type="password" id="password2" data-same="password" maxlength="16" /><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnSetPassword" class="btn" value="确定" /><span class="tip" id="setPasswordTip"></span></p>
        </div>
        <% } else { %>
        <p class="notice">该链接无效或已过期，请<a href="/Login.aspx">重新找回密码</a>。</p>
        <% } %>
    </div>
</asp:Content>
