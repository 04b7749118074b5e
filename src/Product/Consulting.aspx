<%@ Page Title="商品咨询" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Consulting.aspx.cs" Inherits="ElroVia.Product.Consulting" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsFeedBack" runat="server" Src="~/Scripts/feedback.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% MemberTicket member = MemberTicket.Current; int productID = Convert.ToInt32(Request.QueryString["productID"]); %>
    <div class="box" id="feedback" data-product-id="<%= productID %>">
        <h3>商品咨询：<a href="/Product/ProductDetail.aspx?productID=<%= productID %>"><%= ProductName %></a>
            <a class="more" href="/Product/index.aspx?cID=<%= CategoryID %>">返回分类</a></h3>
        <p>昵称：<input type="text" id="nickName" maxlength="50" value="<%= member.UserID == MemberTicket.AnonymousUser.UserID ? "" : Server.HtmlEncode(member.UserName) %>" /></p>
        <p>邮箱：<input type="text" id="userMail" maxlength="100" value="<%= Server.HtmlEncode(member.Email) %>" /></p>
        <p>问题：<textarea id="feedbackContent" rows="6" cols="60"></textarea></p>
        <p><input type="button" id="btnFeedBack" value="提交咨询" /> <span id="message" class="red14"></span></p>
    </div>
</asp:Content>
