<%@ Page Title="" Language="C#" MasterPageFile="~/Girl/Girl.Master" AutoEventWireup="true" CodeBehind="../girl/Index.aspx.cs" Inherits="ElroVia.girl.Index" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/girl.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-girls">
        <div class="box">
            <h3>参赛美女 <a class="more" href="/Girl/List.aspx">查看排行榜</a></h3>
            <ul class="girls">
                <asp:Repeater ID="rptList" runat="server">
                    <ItemTemplate>
                        <li>
                            <a href="/Girl/UserIndex.aspx?beautyID=<%# Eval("BeautyID") %>"><img src="/Images/blank.gif" alt="<%# Eval("UserName") %>" /></a>
                            <a href="/Girl/UserIndex.aspx?beautyID=<%# Eval("BeautyID") %>"><%# Eval("UserName") %></a>
                            <span class="votenum"><%# Eval("VoteNum") %> 票</span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
    </div>
    <div class="col-right">
        <div class="box">
            <h3>超值团购</h3>
            <ul>
                <asp:Repeater ID="rptGroupList" runat="server">
                    <ItemTemplate>
                        <li>
                            <a href="/GroupBuy/TuanGou.aspx?GroupID=<%# Eval("GroupID") %>"><%# Eval("GroupTitle") %></a><br />
                            <span class="price">￥<%# Eval("SalePrice", "{0:F2}") %></span> <span class="marketprice">￥<%# Eval("MarketPrice", "{0:F2}") %></span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div class="box"><a href="/Girl/Application.aspx">我要报名</a></div>
    </div>
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/ga.js" />
</asp:Content>
