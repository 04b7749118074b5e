<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SecKillListNoLogin.aspx.cs" Inherits="ElroVia.Promotion.PromotionSecKillVali" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>秒杀验证</title>
    <link href="/Styles/site.css" rel="stylesheet" type="text/css" />
    <link href="/Styles/promotion.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="/Scripts/lib/jquery.min.js"></script>
    <script type="text/javascript" src="/Scripts/seckill.js"></script>
</head>
<body>
    <div class="seckill-vali">
        <div id="cellMessage" runat="server"></div>
        <div id="cellCal" runat="server" visible="false">
            请回答：<img id="calImage" src="/ValiCode.aspx" alt="计算题" /> <a href="#" id="calRefresh">换一题</a><br />
            答案：<input type="text" id="calResult" maxlength="3" /> <input type="button" id="btnCalResult" value="确定" />
            <span class="tip" id="calTip"></span>
        </div>
    </div>
</body>
</html>
