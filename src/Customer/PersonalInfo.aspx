<%@ Page Title="个人资料" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="PersonalInfo.aspx.cs" Inherits="ElroVia.Customer.PersonalInfo" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefPersonalInfo" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsRefMemberRule" runat="server" Src="~/Scripts/memberRule.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsRefMyValid" runat="server" Src="~/Scripts/myValid.js" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/readAreas.js" />
    <dal:HtmlResource ID="jsRefMembership" runat="server" Src="~/Scripts/membership.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="9" /></div>
    <div class="member-main">
        <h2>个人资料</h2>
        <div class="member-form" id="personalForm">
            <p><label>用户名：</label><span id="userNameText"></span></p>
            <p><label>邮箱：</label><span id="emailText"></span></p>
            <p><label for="realName">真实姓名：</label><input type="text" id="realName" maxlength="50" /></p>
            <p><label>性别：</label><label class="inline"><input type="radio" name="sex" value="1" />男</label><label class="inline"><input type="radio" name="sex" value="2" />女</label></p>
            <p><label for="birthday">生日：</label><input type="text" id="birthday" maxlength="10" placeholder="1990-01-01" /></p>
            <p><label>所在地区：</label><select id="province"></select> <select id="city"></select> <select id="district"></select></p>
            <p><label for="address">详细地址：</label><input type="text" id="address" class="long" maxlength="200" /></p>
            <p><label for="zipCode">邮编：</label><input type="text" id="zipCode" maxlength="10" /></p>
            <p><label for="telephone">电话：</label><input type="text" id="telephone" maxlength="30" /></p>
            <p><label for="cellphone">手机：</label><input type="text" id="cellphone" maxlength="30" /></p>
            <p><label for="recommendUser">推荐人：</label><input type="text" id="recommendUser" maxlength="50" /></p>
            <p><label></label><label class="inline"><input type="checkbox" id="isDefault" />设为默认收货地址</label></p>
            <p><label></label><input type="button" id="btnSaveInfo" class="btn" value="保存" /><span class="tip" id="saveInfoTip"></span></p>
        </div>
    </div>
</asp:Content>
