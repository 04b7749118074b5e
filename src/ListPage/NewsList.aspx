<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="NewsList.aspx.cs" Inherits="ElroVia.ListPage.NewsList" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/newslist.js" />
    <dal:HtmlResource ID="cssNewsList" runat="server" Src="~/Styles/newslist.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box newslist">
        <h3><%= categoryID == 1 ? "新闻公告" : "资讯导购" %></h3>
        <ul>
            <asp:Repeater ID="rptNewsList" runat="server">
                <ItemTemplate><li><span class="gray2"><%# Eval("CreateDate", "{0:yyyy-MM-dd}") %></span> <a href="/ListPage/NewsDetail.aspx?Nid=<%# Eval("ArticleID") %>"><%# Eval("ArticleTitle") %></a></li></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptInformation" runat="server">
                <ItemTemplate><li><span class="gray2"><%# Eval("CreateDate", "{0:yyyy-MM-dd}") %></span> <a href="/ListPage/NewsDetail.aspx?Nid=<%# Eval("ArticleID") %>"><%# Eval("ArticleTitle") %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <div class="pager"><%= ProductPicture.HtmlFenye(pageSize, pageID, Total, Request.Url.ToString()) %></div>
    </div>
</asp:Content>
