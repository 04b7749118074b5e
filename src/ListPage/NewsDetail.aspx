<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="NewsDetail.aspx.cs" Inherits="ElroVia.ListPage.NewsDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/newslist.js" />
    <dal:HtmlResource ID="cssNewsList" runat="server" Src="~/Styles/newslist.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box article">
        <h2><%= aEntity.ArticleTitle %></h2>
        <p class="gray2"><%= aEntity.CreateDate.ToString("yyyy-MM-dd HH:mm") %>
            <a href="/ListPage/NewsList.aspx?cid=<%= aEntity.ArticleType %>">返回列表</a></p>
        <div><%= aEntity.ArticleContent %></div>
    </div>
</asp:Content>
