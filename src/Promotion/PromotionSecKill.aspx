<%@ Page Title="" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="PromotionSecKill.aspx.cs" Inherits="ElroVia.Promotion.PromotionSecKill" %>
<%@ Import Namespace="Dalravik.WebUI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <link href="/Styles/promotion.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="/Scripts/countdown.js"></script>
    <script type="text/javascript" src="/Scripts/seckill.js"></script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="promotion" id="secKill" data-product-id="<%= productId %>" data-seckill-id="<%= secKillId %>">
        <h2>e路激情，手机天天秒！</h2>
        <div class="box">
            <div class="picture"><a href="/Product/ProductDetail.aspx?productID=<%= productId %>"><img src="<%= ProductPicture.GetPicturePath(productId, "1", ProductPicture.Size220(), true) %>" alt="示例智能手机 X1" width="220" height="220" /></a></div>
            <h3><a href="/Product/ProductDetail.aspx?productID=<%= productId %>">示例智能手机 X1</a></h3>
            <p>秒杀价：<span class="price">￥1.00</span> 原价：<span class="marketprice">￥999.00</span></p>
            <p>每天限量秒杀，每位会员限秒一件；秒杀订单不能使用优惠券。</p>
            <p>距今日秒杀结束：<span class="countdown" data-date="<%= new DateTime(year, month, day).AddDays(1).ToString("yyyy/MM/dd HH:mm:ss") %>" data-now="<%= year + "/" + month + "/" + day + " " + hour + ":" + min + ":" + sec %>"></span></p>
            <p><input type="button" id="btnSecKill" value="立即秒杀" /></p>
            <div class="clear"></div>
        </div>
        <iframe id="secKillFrame" class="seckill-frame" style="display: none" frameborder="0"></iframe>
    </div>
</asp:Content>
