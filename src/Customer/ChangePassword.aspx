<%@ Page Title="修改密码" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="ElroVia.Customer.ChangePassword" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefChangepassword" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="11" /></div>
    <div class="member-main">
        <h2>修改密码</h2>
        <div class="member-form" id="changePasswordForm">
            <p><label for="oldPassword">原密码：</label><input type="password" id="oldPassword" maxlength="16" /><span class="tip"></span></p>
            <p><label for="password">新密码：</label><input type="password" id="password" data-rule="password" maxlength="16" /><span class="tip"></span></p>
            <p><label for="password2">确认新密码：</label><input type="password" id="password2" data-same="password" maxlength="16" /><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnChangePassword" class="btn" value="修改密码" /><span class="tip" id="changePasswordTip"></span></p>
        </div>
    </div>
</asp:Content>
