<%@ Page Title="邀请好友" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="InviteFriend.aspx.cs" Inherits="ElroVia.Customer.InviteFriend" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefDefault" runat="server" Src="~/Styles/member.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="13" /></div>
    <div class="member-main">
        <h2>邀请好友</h2>
        <p>把下面的链接发给您的好友，好友通过此链接注册成为会员后，您将获得积分奖励：</p>
        <p><input type="text" class="long" readonly="readonly" id="inviteUrl" value="<%= Request.Url.GetLeftPart(UriPartial.Authority) %>/Default.aspx?recom_user=<%= MemberTicket.Current.UserID %>" /></p>
    </div>
</asp:Content>
