<%@ Page Title="帮助中心" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="HelpCenter.aspx.cs" Inherits="ElroVia.Help.HelpCenter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/help.js" />
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/wishlist.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left">
        <div class="box">
            <h3>帮助中心</h3>
            <ul>
                <li><a href="/Help/HelpCenter.aspx?hID=9">购物流程</a></li>
                <li><a href="/Help/HelpCenter.aspx?hID=10">配送说明</a></li>
            </ul>
        </div>
    </div>
    <div class="col-wide">
        <div class="box article">
            <h2><%= helpTitle ?? "帮助中心" %></h2>
            <div><%= helpContent ?? "请从左侧选择帮助主题。" %></div>
        </div>
    </div>
</asp:Content>
