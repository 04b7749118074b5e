<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="BrandList.aspx.cs" Inherits="ElroVia.ListPage.BrandList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssCategory" runat="server" Src="~/Styles/category.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box" id="brandLetters">
        <h3>所有品牌</h3>
        <asp:Repeater ID="rptLetterList" runat="server">
            <ItemTemplate><a href="#letter<%# Eval("Letter") %>"><%# Eval("Letter") %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="half">
        <asp:Repeater ID="rptBrandLeftList" runat="server" OnItemDataBound="rptBrandLeftList_ItemDataBound">
            <ItemTemplate>
                <dl class="box" id="letter<%# Eval("Letter") %>">
                    <dt><%# Eval("Letter") %></dt>
                    <asp:Repeater ID="rptList" runat="server">
                        <ItemTemplate><dd><a href="/Product/BrandDetail.aspx?bID=<%# Eval("BrandID") %>"><%# Eval("BrandName") %></a></dd></ItemTemplate>
                    </asp:Repeater>
                </dl>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="half">
        <asp:Repeater ID="rptBrandRightList" runat="server" OnItemDataBound="rptBrandRightList_ItemDataBound">
            <ItemTemplate>
                <dl class="box" id="letter<%# Eval("Letter") %>">
                    <dt><%# Eval("Letter") %></dt>
                    <asp:Repeater ID="rptList" runat="server">
                        <ItemTemplate><dd><a href="/Product/BrandDetail.aspx?bID=<%# Eval("BrandID") %>"><%# Eval("BrandName") %></a></dd></ItemTemplate>
                    </asp:Repeater>
                </dl>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
