<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="CategoryList.aspx.cs" Inherits="ElroVia.ListPage.CategoryList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>全部分类</h2>
    <div class="half">
        <asp:Repeater ID="rptLeftList" runat="server" OnItemDataBound="rptLeftList_ItemDataBound">
            <ItemTemplate>
                <dl class="box">
                    <dt><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dt>
                    <asp:Repeater ID="rptList" runat="server">
                        <ItemTemplate><dd><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dd></ItemTemplate>
                    </asp:Repeater>
                </dl>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="half">
        <asp:Repeater ID="rptRightList" runat="server" OnItemDataBound="rptRightList_ItemDataBound">
            <ItemTemplate>
                <dl class="box">
                    <dt><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dt>
                    <asp:Repeater ID="rptList" runat="server">
                        <ItemTemplate><dd><a href="/Product/index.aspx?cID=<%# Eval("CategoryID") %>"><%# Eval("CategoryName") %></a></dd></ItemTemplate>
                    </asp:Repeater>
                </dl>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
