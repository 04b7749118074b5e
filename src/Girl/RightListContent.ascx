<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../girl/RightListContent.ascx.cs" Inherits="ElroVia.girl.RightListContent" %>
<div class="box">
    <h3>排行榜</h3>
    <ul>
        <li><a href="/Girl/List.aspx">总排行榜</a></li>
        <li><a href="/Girl/WeekList.aspx">本周排行</a></li>
        <li><a href="/Girl/index.aspx">全部参赛美女</a></li>
    </ul>
</div>
<div class="box">
    <h3>活动规则</h3>
    <p>登录会员在参赛美女的个人页为她投票，排行榜按得票数排列，本周排行只计本周一至周日的票数。</p>
    <p><a href="/Girl/Application.aspx">我要报名</a></p>
</div>
