<%@ Page Title="发表评论" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Comment.aspx.cs" Inherits="ElroVia.Product.Comment" %>
<%@ Import Namespace="Dalravik.Framework.Member" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="jsProductList" runat="server" Src="~/Scripts/productlist.js" />
    <dal:HtmlResource ID="jsRefValid" runat="server" Src="~/Scripts/valid.js" />
    <dal:HtmlResource ID="jsFeedBack" runat="server" Src="~/Scripts/feedback.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <% MemberTicket member = MemberTicket.Current; int productID = Convert.ToInt32(Request.QueryString["productID"]); %>
    <div class="box" id="feedback" data-product-id="<%= productID %>" data-user-id="<%= member.UserID %>" data-user-name="<%= Server.HtmlEncode(member.UserName) %>">
        <h3>发表评论：<a href="/Product/ProductDetail.aspx?productID=<%= productID %>"><%= ProductName %></a>
            <a class="more" href="/Product/index.aspx?cID=<%= CategoryID %>">返回分类</a></h3>
        <% if (member.UserID == MemberTicket.AnonymousUser.UserID) { %>
        <p>请先<a href="/Login.aspx?ReturnUrl=<%= Server.UrlEncode(Request.RawUrl) %>">登录</a>，购买过该商品的会员才能发表评论。</p>
        <% } else { %>
        <p>评分：<select id="rankRate"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select></p>
        <p>标题：<input type="text" id="commentTitle" maxlength="100" size="50" /></p>
        <p>内容：<textarea id="commentContent" rows="6" cols="60"></textarea></p>
        <p><input type="button" id="btnComment" value="提交评论" /> <span id="message" class="red14"></span></p>
        <% } %>
    </div>
</asp:Content>
