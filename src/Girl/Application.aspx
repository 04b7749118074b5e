<%@ Page Title="" Language="C#" MasterPageFile="~/Girl/Girl.Master" AutoEventWireup="true" CodeBehind="../girl/Application.aspx.cs" Inherits="ElroVia.girl.Application" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="box">
        <h2>我要报名</h2>
        <p>寻找最会省钱的网购美女，本站注册会员均可报名。</p>
        <p>报名方法：把会员名、联系电话、一段省钱网购心得和两张生活照发送到 cs@shop.example，邮件标题注明“网购美女报名”。</p>
        <p>审核通过后，您会出现在<a href="/Girl/index.aspx">活动首页</a>，会员即可为您投票。</p>
    </div>
</asp:Content>
