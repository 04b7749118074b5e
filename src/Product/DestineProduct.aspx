<%@ Page Title="商品预订" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="DestineProduct.aspx.cs" Inherits="ElroVia.Product.DestineProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefPersonalInfo" runat="server" Src="~/Styles/personalinfo.css" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box">
        <h3>商品预订</h3>
        <p>想买的商品本店暂时没有？请告诉我们商品名称、品牌和规格，我们会尽快为您采购上架。</p>
    </div>
</asp:Content>
