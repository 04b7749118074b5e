<%@ Page Title="积分记录" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ScoreHistory.aspx.cs" Inherits="ElroVia.Customer.ScoreHistory" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/scoreHistory.js" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="6" /></div>
    <div class="member-main">
        <h2>积分记录（共 <%= Total %> 条）</h2>
        <table class="list" id="scoreList">
            <tr><th>时间</th><th>积分</th><th>来源</th></tr>
            <asp:Repeater ID="rptRecordList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("RecordTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("Score") %></td>
                        <td><%# (int)Eval("RecordType") == 3 ? "推荐会员注册" : "购物" %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div class="pager"><%= ProductPicture.HtmlFenye(pageSize, pageID, Total, "/Customer/ScoreHistory.aspx?pageID=" + pageID) %></div>
    </div>
</asp:Content>
