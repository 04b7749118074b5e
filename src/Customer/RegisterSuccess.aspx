<%@ Page Title="注册成功" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="RegisterSuccess.aspx.cs" Inherits="ElroVia.Customer.RegisterSuccess" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefRegisterSuccess" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="member-box">
        <p class="notice">恭喜您，<%= HttpUtility.HtmlEncode(MemberTicket.Current.UserName) %>，注册成功！<a href="/">开始购物</a> | <a href="/Customer/Default.aspx">进入会员中心</a></p>
        <h3>完善个人资料</h3>
        <div class="member-form" id="personalForm" data-success-url="/Customer/RegisterSaveSuccess.aspx">
            <p><label for="realName">真实姓名：</label><input type="text" id="realName" maxlength="50" /></p>
            <p><label>性别：</label><label class="inline"><input type="radio" name="sex" value="1" />男</label><label class="inline"><input type="radio" name="sex" value="2" />女</label></p>
            <p><label for="birthday">生日：</label><input type="text" id="birthday" maxlength="10" placeholder="1990-01-01" /></p>
            <p><label for="cellphone">手机：</label><input type="text" id="cellphone" maxlength="30" /></p>
            <p><label></label><input type="button" id="btnSaveInfo" class="btn" value="保存" /><span class="tip" id="saveInfoTip"></span></p>
        </div>
    </div>
</asp:Content>
