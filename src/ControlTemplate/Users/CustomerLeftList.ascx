<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CustomerLeftList.ascx.cs" Inherits="ElroVia.ControlTemplate.Users.CustomerLeftList" %>
<div class="box customer-menu">
    <h3><a href="/Customer/Default.aspx">会员中心</a></h3>
    <ul>
        <li<%= ShowIndex == 1 ? " class=\"on\"" : "" %>><a href="/Customer/OrderList.aspx">我的订单</a></li>
        <li<%= ShowIndex == 2 ? " class=\"on\"" : "" %>><a href="/Customer/WishList.aspx">我的收藏</a></li>
        <li<%= ShowIndex == 3 ? " class=\"on\"" : "" %>><a href="/Customer/ProductNotify.aspx">到货通知</a></li>
        <li<%= ShowIndex == 4 ? " class=\"on\"" : "" %>><a href="/Customer/MyTopic.aspx">我的评论</a></li>
        <li<%= ShowIndex == 5 ? " class=\"on\"" : "" %>><a href="/Customer/MyPoint.aspx">积分与余额</a></li>
        <li<%= ShowIndex == 6 ? " class=\"on\"" : "" %>><a href="/Customer/ScoreHistory.aspx">积分记录</a></li>
        <li<%= ShowIndex == 7 ? " class=\"on\"" : "" %>><a href="/Customer/MyVoucher.aspx">我的优惠券</a></li>
        <li<%= ShowIndex == 8 ? " class=\"on\"" : "" %>><a href="/Customer/RMARequest.aspx">退换货申请</a></li>
        <li<%= ShowIndex == 9 ? " class=\"on\"" : "" %>><a href="/Customer/PersonalInfo.aspx">个人资料</a></li>
        <li<%= ShowIndex == 10 ? " class=\"on\"" : "" %>><a href="/Customer/ShippingInfo.aspx">收货地址</a></li>
        <li<%= ShowIndex == 11 ? " class=\"on\"" : "" %>><a href="/Customer/ChangePassword.aspx">修改密码</a></li>
        <li<%= ShowIndex == 12 ? " class=\"on\"" : "" %>><a href="/Customer/EmailVerifySucceed.aspx">邮箱验证</a></li>
        <li<%= ShowIndex == 13 ? " class=\"on\"" : "" %>><a href="/Customer/InviteFriend.aspx">邀请好友</a></li>
        <li><a href="/LogOut.ashx">退出登录</a></li>
    </ul>
</div>
