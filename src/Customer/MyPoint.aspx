<%@ Page Title="积分与余额" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="MyPoint.aspx.cs" Inherits="ElroVia.Customer.MyPoint" %>
<%@ Register Src="~/ControlTemplate/Users/CustomerLeftList.ascx" TagPrefix="uc" TagName="CustomerLeftList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dal:HtmlResource ID="cssRefMyPoint" runat="server" Src="~/Styles/member.css" />
    <dal:HtmlResource ID="jsCustomer" runat="server" Src="~/Scripts/customer.js" />
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="col-left"><uc:CustomerLeftList ID="CustomerLeftList" runat="server" ShowIndex="5" /></div>
    <div class="member-main" id="myAccount">
        <h2>积分与余额</h2>
        <p>当前积分：<span class="red14" id="currScore"></span> 分 <a href="/Customer/ScoreHistory.aspx">查看积分记录</a></p>
        <p>账户余额：<span class="red14" id="balance"></span> 元</p>
        <h3>充值卡充值</h3>
        <div class="member-form" id="rechargeForm">
            <p><label for="cardID">充值卡号：</label><input type="text" id="cardID" maxlength="30" /><span class="tip"></span></p>
            <p><label></label><input type="button" id="btnRecharge" class="btn" value="充值" /><span class="tip" id="rechargeTip"></span></p>
        </div>
        <table class="list" id="balanceRecords" style="display: none;">
            <tr><th>充值金额</th><th>充值后余额</th></tr>
        </table>
    </div>
</asp:Content>
