<%@ Page Title="周年庆抽奖" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="OneAnnPrize.aspx.cs" Inherits="ElroVia.Promotion.OneAnnPrize" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box">
        <h3>周年庆抽奖</h3>
        <p>周年庆期间下单的会员均可参加抽奖，中奖名单将在活动结束后公布在<a href="/ListPage/NewsList.aspx?cid=1">新闻公告</a>中。</p>
    </div>
</asp:Content>
