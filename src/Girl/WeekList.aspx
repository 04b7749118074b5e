<%@ Page Title="" Language="C#" MasterPageFile="~/Girl/Girl.Master" AutoEventWireup="true" CodeBehind="../girl/WeekList.aspx.cs" Inherits="ElroVia.girl.WeekList" %>
<%@ Register Src="~/Girl/RightListContent.ascx" TagPrefix="uc" TagName="RightListContent" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Styles/girl.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-girls">
        <div class="box">
            <h3>本周排行 前三名</h3>
            <ul class="girls top">
                <asp:Repeater ID="rptList" runat="server">
                    <ItemTemplate>
                        <li>
                            <span class="rank">第<%# Container.ItemIndex + 1 %>名</span>
                            <a href="/Girl/UserIndex.aspx?beautyID=<%# Eval("BeautyID") %>"><img src="/Images/blank.gif" alt="<%# Eval("UserName") %>" /></a>
                            <a href="/Girl/UserIndex.aspx?beautyID=<%# Eval("BeautyID") %>"><%# Eval("UserName") %></a>
                            <span class="votenum"><%# Eval("VoteNum") %> 票</span>
                        </li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div class="box">
            <h3>本周排行</h3>
            <table class="ranklist">
                <asp:Repeater ID="rptListAll" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td>第<%# Container.ItemIndex + 4 %>名</td>
                            <td><a href="/Girl/UserIndex.aspx?beautyID=<%# Eval("BeautyID") %>"><%# Eval("UserName") %></a></td>
                            <td class="votenum"><%# Eval("VoteNum") %> 票</td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </div>
    </div>
    <div class="col-right">
        <uc:RightListContent ID="RightListContent1" runat="server" />
    </div>
    <dal:HtmlResource ID="HtmlResource4" runat="server" Src="~/Scripts/ga.js" />
</asp:Content>
