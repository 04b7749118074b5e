<%@ Page Title="" Language="C#" MasterPageFile="~/Girl/Girl.Master" AutoEventWireup="true" CodeBehind="../girl/UserIndex.aspx.cs" Inherits="ElroVia.girl.UserIndex" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/girl.css" />
    <dal:HtmlResource ID="jsGirl" runat="server" Src="~/Scripts/girl.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-girls">
        <div class="box girl">
            <img src="/Images/blank.gif" alt="<%= girlEntity.UserName %>" />
            <h2><%= girlEntity.UserName %></h2>
            <p>当前得票：<span id="voteNum" class="votenum"><%= girlEntity.VoteNum %></span> 票</p>
            <input type="button" id="btnVote" value="投她一票" data-beauty-id="<%= girlEntity.BeautyID %>" />
        </div>
        <div class="box">
            <h3>邀请好友来投票</h3>
            <textarea id="shareText" rows="3" cols="70" readonly="readonly"><%= shareTitle %> <%= Request.Url %></textarea>
        </div>
    </div>
    <div class="col-right">
        <div class="box">
            <ul>
                <li><a href="/Girl/List.aspx">总排行榜</a></li>
                <li><a href="/Girl/WeekList.aspx">本周排行</a></li>
                <li><a href="/Girl/Application.aspx">我要报名</a></li>
            </ul>
        </div>
    </div>
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/ga.js" />
</asp:Content>
