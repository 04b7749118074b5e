<%@ Page Title="友情链接" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Links.aspx.cs" Inherits="ElroVia.ListPage.Links" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/links.js" />
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/wishlist.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box" id="logoLinks">
        <h3>友情链接</h3>
        <asp:Repeater ID="rptLinkImg" runat="server">
            <ItemTemplate><a href="<%# Eval("LinkURL") %>" title="<%# Eval("LinkName") %>"><img src="<%# Eval("Logo") %>" alt="<%# Eval("LinkName") %>" width="88" height="31" /></a> </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="box" id="textLinks">
        <asp:Repeater ID="rptLinks" runat="server">
            <ItemTemplate><a href="<%# Eval("LinkURL") %>"><%# Eval("LinkName") %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
