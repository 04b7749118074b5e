<%@ Page Title="我的评论" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="MyTopic.aspx.cs" Inherits="ElroVia.Customer.MyTopic" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefWishList" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="HtmlResource1" runat="server" Src="~/Scripts/myTopic.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="4" /></div>
    <div class="member-main">
        <h2>我的评论（共 <%= Total %> 条）</h2>
        <table class="list" id="commentList">
            <tr><th>商品</th><th>评论</th><th>评分</th><th>时间</th></tr>
            <asp:Repeater ID="rptCommentList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><a href="/Product/ProductDetail.aspx?productID=<%# Eval("ProductID") %>"><%# Eval("ProductName") %></a></td>
                        <td><strong><%# HttpUtility.HtmlEncode(Eval("CommentTitle")) %></strong><br /><%# HttpUtility.HtmlEncode(Eval("CommentContent")) %></td>
                        <td><%# Eval("RankRate") %></td>
                        <td><%# Eval("CommentDate", "{0:yyyy-MM-dd}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div class="pager"><%= ProductPicture.HtmlFenye(pageSize, pageID, Total, "/Customer/MyTopic.aspx?pageID=" + pageID) %></div>
    </div>
</asp:Content>
