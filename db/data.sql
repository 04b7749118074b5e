-- ElroVia reference data and a small sample catalogue. Loaded after schema.sql.
SET NAMES utf8mb4;

INSERT INTO Config (ConfigClass, ConfigName, ConfigValue) VALUES
('VirtualOrder', 'RechargeStatus', 'Y');

-- Categories: top 1, 2, 26, 209, 264 (menus of the master page) and 551 (mobile recharge)
INSERT INTO Category (CategoryID, CategoryName, ParentID, CategoryLevel, OrderID) VALUES
(1, '食品饮料', 0, 1, 1),
(2, '日用百货', 0, 1, 2),
(26, '厨房家居', 0, 1, 3),
(209, '个人护理', 0, 1, 4),
(264, '母婴用品', 0, 1, 5),
(551, '手机充值', 0, 1, 9),
(3, '休闲零食', 1, 2, 11),
(4, '粮油调味', 1, 2, 12),
(5, '饮料冲调', 1, 2, 13),
(6, '衣物清洁', 2, 2, 21),
(7, '纸品湿巾', 2, 2, 22),
(27, '锅具厨具', 26, 2, 31),
(28, '杯壶水具', 26, 2, 32),
(210, '洗发护发', 209, 2, 41),
(211, '口腔护理', 209, 2, 42),
(265, '婴儿奶粉', 264, 2, 51),
(266, '尿裤湿巾', 264, 2, 52),
(552, '移动充值', 551, 2, 91),
(553, '联通充值', 551, 2, 92),
(554, '电信充值', 551, 2, 93);

INSERT INTO Brand (BrandID, BrandName, Letter, BrandLogo, IsIndex, OrderID) VALUES
(1, '康师傅', 'K', '/Images/blank.gif', 1, 1),
(2, '伊利', 'Y', '/Images/blank.gif', 1, 2),
(3, '金龙鱼', 'J', '/Images/blank.gif', 1, 3),
(4, '蓝月亮', 'L', '/Images/blank.gif', 1, 4),
(5, '维达', 'W', '/Images/blank.gif', 1, 5),
(6, '佳洁士', 'J', '/Images/blank.gif', 1, 6),
(7, '帮宝适', 'B', '/Images/blank.gif', 0, 7),
(8, '苏泊尔', 'S', '/Images/blank.gif', 0, 8);

INSERT INTO Product (ProductID, CategoryID, BrandID, ProductName, ProductDesc, ProductSpec, KeyWord, TextDesc, MarketPrice, SalePrice, Inventory, UnitWeight, SaleType, ScoreRule) VALUES
(101, 3, 1, '康师傅红烧牛肉面', '经典口味 5连包', '5袋', '方便面,泡面', '康师傅红烧牛肉面，5袋装。', 15.00, 12.50, 200, 560, 0, 1),
(102, 5, 1, '康师傅冰红茶', '500ml*15瓶 整箱装', '15瓶', '茶饮料,冰红茶', '康师傅冰红茶500ml，每箱15瓶。', 45.00, 37.50, 150, 7800, 0, 1),
(103, 5, 2, '伊利纯牛奶', '250ml*24盒 整箱装', '24盒', '牛奶,纯奶', '伊利纯牛奶250ml，每箱24盒。', 68.00, 55.90, 120, 6300, 0, 1),
(104, 5, 2, '伊利优酸乳', '250ml*24盒 原味', '24盒', '牛奶,乳饮料', '伊利优酸乳原味，每箱24盒。', 48.00, 39.90, 100, 6300, 0, 1),
(105, 4, 3, '金龙鱼黄金比例食用调和油', '5L 桶装', '5L', '食用油,调和油', '金龙鱼黄金比例调和油5升装。', 79.90, 65.90, 80, 4700, 0, 1),
(106, 4, 3, '金龙鱼东北大米', '5kg 袋装', '5kg', '大米', '金龙鱼东北大米5公斤装。', 49.90, 39.90, 60, 5100, 0, 1),
(107, 6, 4, '蓝月亮深层洁净洗衣液', '3kg 瓶装 薰衣草香', '3kg', '洗衣液', '蓝月亮深层洁净洗衣液3公斤。', 59.90, 45.90, 90, 3200, 0, 1),
(108, 7, 5, '维达超韧抽纸', '3层130抽*6包', '6包', '纸巾,抽纸', '维达超韧抽纸，每提6包。', 25.90, 19.90, 300, 1100, 0, 1),
(109, 27, 8, '苏泊尔不锈钢汤锅', '24cm 复底 燃气电磁炉通用', '24cm', '汤锅,锅具', '苏泊尔304不锈钢汤锅24厘米。', 199.00, 139.00, 30, 2100, 0, 1),
(110, 28, 8, '苏泊尔真空保温杯', '500ml 不锈钢', '500ml', '保温杯,水杯', '苏泊尔真空保温杯500毫升。', 129.00, 89.00, 40, 400, 0, 1),
(111, 211, 6, '佳洁士全优7效牙膏', '180g 清新薄荷', '180g', '牙膏', '佳洁士全优7效牙膏180克。', 19.90, 15.90, 250, 210, 0, 1),
(112, 266, 7, '帮宝适超薄干爽纸尿裤', 'L码 68片', 'L68片', '纸尿裤,尿不湿', '帮宝适超薄干爽纸尿裤L码68片。', 139.00, 109.00, 50, 2400, 0, 1),
(113, 265, 2, '伊利金领冠婴儿配方奶粉', '1段 900g 罐装', '900g', '奶粉,婴儿奶粉', '伊利金领冠1段婴儿配方奶粉900克。', 298.00, 258.00, 35, 1150, 0, 1),
(201, 552, 0, '中国移动充值 30元', '移动手机话费充值', '30', '充值,话费', NULL, 30.00, 29.80, 999, 0, 0, 0),
(202, 552, 0, '中国移动充值 50元', '移动手机话费充值', '50', '充值,话费', NULL, 50.00, 49.50, 999, 0, 0, 0),
(203, 552, 0, '中国移动充值 100元', '移动手机话费充值', '100', '充值,话费', NULL, 100.00, 98.50, 999, 0, 0, 0),
(204, 553, 0, '中国联通充值 30元', '联通手机话费充值', '30', '充值,话费', NULL, 30.00, 29.80, 999, 0, 0, 0),
(205, 553, 0, '中国联通充值 50元', '联通手机话费充值', '50', '充值,话费', NULL, 50.00, 49.50, 999, 0, 0, 0),
(206, 553, 0, '中国联通充值 100元', '联通手机话费充值', '100', '充值,话费', NULL, 100.00, 98.50, 999, 0, 0, 0),
(207, 554, 0, '中国电信充值 30元', '电信手机话费充值', '30', '充值,话费', NULL, 30.00, 29.80, 999, 0, 0, 0),
(208, 554, 0, '中国电信充值 50元', '电信手机话费充值', '50', '充值,话费', NULL, 50.00, 49.50, 999, 0, 0, 0),
(209, 554, 0, '中国电信充值 100元', '电信手机话费充值', '100', '充值,话费', NULL, 100.00, 98.50, 999, 0, 0, 0);

-- Home navigation: sub categories (NavigType 0) and brands (NavigType 1) under each top category
INSERT INTO CategoryNavig (NavigType, CategoryID, ChildID, OrderID) VALUES
(0, 1, 3, 1), (0, 1, 4, 2), (0, 1, 5, 3),
(0, 2, 6, 1), (0, 2, 7, 2),
(0, 26, 27, 1), (0, 26, 28, 2),
(0, 209, 210, 1), (0, 209, 211, 2),
(0, 264, 265, 1), (0, 264, 266, 2),
(1, 1, 1, 1), (1, 1, 2, 2), (1, 1, 3, 3),
(1, 2, 4, 1), (1, 2, 5, 2),
(1, 26, 8, 1),
(1, 209, 6, 1),
(1, 264, 7, 1), (1, 264, 2, 2);

-- Home page ads
INSERT INTO RecommendImages (PageID, CategoryID, Type, RankRate, ImgTitle, ImgURL, LinkURL, ShowDate) VALUES
(1, 0, 1, 1, '粮油节 满99减20', '/Images/blank.gif', '/Product/Channel.aspx?cID=1', NOW() - INTERVAL 3 DAY),
(1, 0, 1, 2, '清洁用品 第二件半价', '/Images/blank.gif', '/Product/Channel.aspx?cID=2', NOW() - INTERVAL 3 DAY),
(1, 0, 1, 3, '母婴专场 满199送好礼', '/Images/blank.gif', '/Product/Channel.aspx?cID=264', NOW() - INTERVAL 2 DAY),
(1, 0, 2, 1, '周末生鲜特惠', '/Images/blank.gif', '/ArticlePage/HalfDay.aspx', NOW() - INTERVAL 2 DAY),
(1, 0, 2, 2, '进口食品节', '/Images/blank.gif', '/Product/Channel.aspx?cID=1', NOW() - INTERVAL 2 DAY),
(1, 0, 3, 1, '新用户注册送10元券', '/Images/blank.gif', '/Register.aspx', NOW() - INTERVAL 5 DAY),
(1, 0, 3, 2, '手机充值 快捷到账', '/Images/blank.gif', '/Default.aspx', NOW() - INTERVAL 5 DAY),
(1, 0, 3, 3, '积分兑换好礼', '/Images/blank.gif', '/Product/ProductPoint.aspx', NOW() - INTERVAL 5 DAY),
(1, 0, 3, 4, '品牌专卖', '/Images/blank.gif', '/ListPage/BrandList.aspx', NOW() - INTERVAL 5 DAY),
(1, 0, 4, 1, '牛奶整箱直降', '', '/Product/ProductDetail.aspx?productID=103', NOW() - INTERVAL 1 DAY),
(1, 0, 4, 2, '食用油限时特价', '', '/Product/ProductDetail.aspx?productID=105', NOW() - INTERVAL 1 DAY),
(1, 0, 4, 3, '方便面5连包12.5元', '', '/Product/ProductDetail.aspx?productID=101', NOW() - INTERVAL 1 DAY),
(1, 0, 4, 4, '洗衣液买就送', '', '/Product/ProductDetail.aspx?productID=107', NOW() - INTERVAL 1 DAY),
(1, 0, 4, 5, '抽纸6包19.9元', '', '/Product/ProductDetail.aspx?productID=108', NOW() - INTERVAL 1 DAY),
(1, 0, 4, 6, '保温杯新品上市', '', '/Product/ProductDetail.aspx?productID=110', NOW() - INTERVAL 1 DAY),
(1, 1, 3, 1, '食品饮料 天天低价', '/Images/blank.gif', '/Product/Channel.aspx?cID=1', NOW() - INTERVAL 5 DAY),
(1, 2, 3, 1, '日用百货 囤货季', '/Images/blank.gif', '/Product/Channel.aspx?cID=2', NOW() - INTERVAL 5 DAY),
(1, 26, 3, 1, '厨房家居 焕新', '/Images/blank.gif', '/Product/Channel.aspx?cID=26', NOW() - INTERVAL 5 DAY),
(1, 209, 3, 1, '个人护理 精选', '/Images/blank.gif', '/Product/Channel.aspx?cID=209', NOW() - INTERVAL 5 DAY),
(1, 264, 3, 1, '母婴用品 放心购', '/Images/blank.gif', '/Product/Channel.aspx?cID=264', NOW() - INTERVAL 5 DAY);

INSERT INTO IndexCategoryProduct (CategoryID, ProductID, ListOrderID) VALUES
(1, 101, 1), (1, 102, 2), (1, 103, 3), (1, 104, 4), (1, 105, 5), (1, 106, 6),
(2, 107, 1), (2, 108, 2),
(26, 109, 1), (26, 110, 2),
(209, 111, 1),
(264, 112, 1), (264, 113, 2);

INSERT INTO IndexCategoryRank (CategoryID, ProductID, RankRate) VALUES
(3, 101, 1),
(4, 105, 1), (4, 106, 2),
(5, 103, 1), (5, 102, 2), (5, 104, 3),
(6, 107, 1),
(7, 108, 1),
(27, 109, 1),
(28, 110, 1),
(211, 111, 1),
(265, 113, 1),
(266, 112, 1);

INSERT INTO ProductComment (ProductID, UserID, UserName, RankRate, CommentTitle, CommentContent, CommentDate, ReplyID, CommentState) VALUES
(103, 0, '小王', 5, '奶味很正', '送货很快，牛奶日期新鲜，家里老人孩子都爱喝。', NOW() - INTERVAL 2 DAY, 0, 1);

INSERT INTO Article (ArticleType, ArticleTitle, ArticleContent, CreateDate) VALUES
(1, '关于春节期间配送安排的公告', '春节期间配送时间有所调整，详情请见本公告。', NOW() - INTERVAL 10 DAY),
(1, '网上超市会员积分规则调整通知', '自下月起，会员积分规则调整如下。', NOW() - INTERVAL 6 DAY),
(1, '新增货到付款服务区域', '货到付款服务新增部分区域。', NOW() - INTERVAL 3 DAY),
(1, '手机充值业务正式上线', '即日起可在首页为手机充值话费。', NOW() - INTERVAL 1 DAY),
(2, '如何挑选一桶好的食用油', '看颜色、闻气味、查配料表。', NOW() - INTERVAL 9 DAY),
(2, '整箱牛奶怎么存放更新鲜', '常温奶避光阴凉处存放。', NOW() - INTERVAL 5 DAY),
(2, '婴儿纸尿裤尺码选择指南', '按宝宝体重选择合适的尺码。', NOW() - INTERVAL 4 DAY),
(2, '本周粮油采购参考价格', '本周大米、食用油价格平稳。', NOW() - INTERVAL 2 DAY),
(3, '购物流程', '选购商品，加入购物车，提交订单，完成支付。', NOW() - INTERVAL 30 DAY),
(3, '配送说明', '订单满99元免运费，一般1至3天送达。', NOW() - INTERVAL 30 DAY);

INSERT INTO FriendLink (LinkName, LinkURL, Logo, OrderID) VALUES
('生鲜频道', '/Product/Channel.aspx?cID=1', '', 1),
('母婴频道', '/Product/Channel.aspx?cID=264', '', 2),
('品牌大全', '/ListPage/BrandList.aspx', '', 3),
('帮助中心', '/Help/HelpCenter.aspx?hID=9', '', 4),
('合作伙伴', '/', '/Images/blank.gif', 5);

-- A running sale (GetHalfProduct(1)) with three groups
INSERT INTO SaleActivity (ActivityID, ActivityType, Title, HeadURL, StartDate, EndDate) VALUES
(1, 1, '周年庆 限时特惠', '/Images/blank.gif', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY);

INSERT INTO SaleGroup (SaleGroupID, ActivityID, GroupName, OrderID) VALUES
(1, 1, '1元抢购', 1),
(2, 1, '8元专区', 2),
(3, 1, '18元专区', 3);

INSERT INTO SalePromotion (PanicbuyGroup, ProductID, SalePromotionPrice, BuyNumType, AllowQuantity, TotalQuantity, ListOrderID) VALUES
(1, 101, 1.00, 1, 1, 50, 1),
(2, 108, 8.00, 1, 2, 100, 2),
(2, 111, 8.00, 1, 2, 100, 3),
(3, 102, 18.00, 1, 2, 80, 4);

-- issue 5: cart samples: a product short of stock (114), a gift with the washing liquid (107), a bundle, an order-level gift action
-- (from 199.00, the vacuum cup for 1.00 more), a usable and an expired promotion code; the per-order sale is product 108 above
INSERT INTO Product (ProductID, CategoryID, BrandID, ProductName, ProductDesc, ProductSpec, KeyWord, TextDesc, MarketPrice, SalePrice, Inventory, UnitWeight, SaleType, ScoreRule) VALUES
(114, 27, 8, '苏泊尔智能电饭煲', '4L 球釜内胆', '4L', '电饭煲', '苏泊尔智能电饭煲4升。', 299.00, 219.00, 2, 3500, 0, 1);

INSERT INTO ProductGift (GiftID, ProductID, GiftProductID, GiftQuantity, MinQuantity, MinAmount) VALUES
(1, 107, 111, 1, 1, 0);

INSERT INTO ProductGroup (ProductGroupID, ProductGroupName, GroupPrice, ScoreRule) VALUES
(1, '早餐组合', 8.00, 1);

INSERT INTO ProductGroupDetail (ProductGroupID, ProductID, ProductQuantity) VALUES
(1, 103, 1), (1, 101, 2);

INSERT INTO PromotionAction (PromotionActionID, CategoryID, ActionMark, ProductInd, AllowAmount, SaleAmount, GiftProductID, GiftProductQuantity, StartDate, EndDate) VALUES
(1, 0, '', 'N', 199.00, 1.00, 110, 1, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY);

INSERT INTO GroupPromotionCode (PromotionCode, ProductID, Quantity, EndDate) VALUES
('TG0501', 105, 1, NOW() + INTERVAL 30 DAY),
('TG0502', 105, 1, NOW() - INTERVAL 1 DAY);

-- issue 3: areas (provinces, cities, districts) and prepaid cards
INSERT INTO Areas (AreaID, AreaName, AreaLevel, ParentID) VALUES
(1, '北京市', 1, 0), (2, '上海市', 1, 0), (3, '江苏省', 1, 0), (4, '浙江省', 1, 0), (5, '广东省', 1, 0),
(101, '北京市', 2, 1), (201, '上海市', 2, 2), (301, '南京市', 2, 3), (302, '苏州市', 2, 3), (401, '杭州市', 2, 4), (501, '广州市', 2, 5), (502, '深圳市', 2, 5),
(10101, '东城区', 3, 101), (10102, '朝阳区', 3, 101), (10103, '海淀区', 3, 101), (20101, '黄浦区', 3, 201), (20102, '浦东新区', 3, 201),
(30101, '玄武区', 3, 301), (30102, '鼓楼区', 3, 301), (30201, '姑苏区', 3, 302), (40101, '西湖区', 3, 401), (40102, '上城区', 3, 401),
(50101, '天河区', 3, 501), (50102, '越秀区', 3, 501), (50201, '南山区', 3, 502), (50202, '福田区', 3, 502);

INSERT INTO PrepaidCard (CardID, Amount) VALUES
('EV2012000001', 100.00), ('EV2012000002', 50.00), ('EV2012000003', 200.00);

-- issue 11: contest entrants and votes (overall: 1 > 2 > 3 > 4 > 5 > 6; this week: 2 > 4 > 1), a running group-buy deal
INSERT INTO Girl (BeautyID, UserName) VALUES
(1, '林小雨'), (2, '王佳佳'), (3, '陈思思'), (4, '赵晓敏'), (5, '刘婷婷'), (6, '孙悦');

INSERT INTO GirlVote (BeautyID, UserID, UserIP, VoteDate) VALUES
(1, 10001, '127.0.0.1', NOW()), (1, 10002, '127.0.0.1', NOW() - INTERVAL 30 DAY), (1, 10003, '127.0.0.1', NOW() - INTERVAL 30 DAY),
(1, 10004, '127.0.0.1', NOW() - INTERVAL 30 DAY), (1, 10005, '127.0.0.1', NOW() - INTERVAL 30 DAY),
(2, 10001, '127.0.0.1', NOW()), (2, 10002, '127.0.0.1', NOW()), (2, 10003, '127.0.0.1', NOW()), (2, 10004, '127.0.0.1', NOW() - INTERVAL 30 DAY),
(3, 10001, '127.0.0.1', NOW() - INTERVAL 30 DAY), (3, 10002, '127.0.0.1', NOW() - INTERVAL 30 DAY), (3, 10003, '127.0.0.1', NOW() - INTERVAL 30 DAY),
(4, 10001, '127.0.0.1', NOW()), (4, 10002, '127.0.0.1', NOW()),
(5, 10001, '127.0.0.1', NOW() - INTERVAL 30 DAY);

INSERT INTO GroupBuy (GroupID, GroupTitle, ProductID, MarketPrice, SalePrice, StartDate, EndDate) VALUES
(1, '伊利纯牛奶整箱团购 限时抢', 103, 68.00, 49.90, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY);

-- issue 6: order statuses and types, payment and invoice types, delivers and their fees by province (Xinjiang has none: not
-- delivered to), warehouses of the provinces, the rice's own delivery fee, the formula not delivered from warehouse 2, a CCB price
INSERT INTO OrderStatus (OrderStatusID, OrderStatusName) VALUES (1, '等待处理'), (2, '已取消');

INSERT INTO OrderType (OrderTypeID, OrderTypeName) VALUES (1, '普通订单'), (2, '团购订单'), (3, '充值订单');

INSERT INTO OrderPaymentType (OrderPaymentTypeID, OrderPaymentTypeName, OrderPaymentGroup, Bankcode) VALUES
(1, '货到付款(现金)', 1, ''), (2, '货到付款(POS机刷卡)', 1, ''),
(11, '支付宝', 2, ''), (12, '快钱支付', 3, '-'), (13, '财付通', 5, ''), (14, '招商银行', 6, ''), (15, '建设银行', 4, ''),
(16, '工商银行', 4, ''), (17, '浦发银行', 7, ''), (18, '易宝支付', 8, ''), (19, '中国银行', 9, ''), (20, '农业银行(快钱)', 3, 'ABC');

INSERT INTO InvoiceType (InvoiceTypeID, InvoiceTypeName) VALUES (1, '个人'), (2, '单位');

INSERT INTO Areas (AreaID, AreaName, AreaLevel, ParentID) VALUES
(6, '新疆维吾尔自治区', 1, 0), (601, '乌鲁木齐市', 2, 6), (60101, '天山区', 3, 601);
UPDATE Areas SET WareHouse = 2 WHERE AreaID IN (2, 3, 4);

INSERT INTO Deliver (DeliverID, DeliverName, DeliverDesc) VALUES
(1, '送货上门', '本市自有物流，1天送达'), (2, '普通快递', '1至3天送达'), (13, 'EMS', '邮政特快专递');

INSERT INTO DeliverFee (DeliverID, AreaID, BasePrice, BaseWeight, AddPrice, FreeAmount) VALUES
(1, 1, 5.00, 5, 1.00, 99.00), (1, 2, 5.00, 5, 1.00, 99.00),
(2, 1, 10.00, 3, 2.00, 199.00), (2, 2, 10.00, 3, 2.00, 199.00), (2, 3, 10.00, 3, 2.00, 199.00), (2, 4, 10.00, 3, 2.00, 199.00), (2, 5, 12.00, 3, 3.00, 199.00),
(13, 1, 20.00, 1, 5.00, 0), (13, 2, 20.00, 1, 5.00, 0), (13, 3, 20.00, 1, 5.00, 0), (13, 4, 20.00, 1, 5.00, 0), (13, 5, 20.00, 1, 5.00, 0);

INSERT INTO ProductFreeShipping (ProductID, AreaID, DeliverFee) VALUES (106, 0, 5.00);

INSERT INTO ProductWareHouse (ProductID, WareHouse) VALUES (113, 2);

INSERT INTO CCBSalePrice (ProductID, SalePrice) VALUES (105, 59.90);

-- issue 6: coupons (10 off from 50, once a member; from 500; expired; pay 95%; 20 off from 100 of the milk page's products)
INSERT INTO PromotionCode (CodeValue, PromotionTitle, StartTime, EndTime, UsedLimit, PromotionAmount, OrderAmount, AllowReUsed, PromotionType, PromotionPageID) VALUES
('YH10', '满50减10元', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY, 0, 10.00, 50.00, 0, 1, 0),
('YH500', '满500减50元', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY, 0, 50.00, 500.00, 0, 1, 0),
('YHOLD', '过期优惠券', NOW() - INTERVAL 30 DAY, NOW() - INTERVAL 1 DAY, 0, 10.00, 0, 0, 1, 0),
('ZK95', '95折', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY, 0, 95.00, 0, 1, 2, 0),
('YHMILK', '牛奶满100减20元', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY, 0, 20.00, 100.00, 1, 1, 1);

INSERT INTO PromotionPageProduct (PromotionPageID, ProductID, ListOrderID) VALUES (1, 103, 1), (1, 104, 2);

-- issue 4: third-level categories under 饮料冲调, recommendations, a comment on the noodles, points shop, free shipping of the nappies
INSERT INTO Category (CategoryID, CategoryName, ParentID, CategoryLevel, OrderID) VALUES
(31, '牛奶乳品', 5, 3, 131),
(32, '茶饮料', 5, 3, 132);
UPDATE Product SET CategoryID = 31 WHERE ProductID IN (103, 104);
UPDATE Product SET CategoryID = 32 WHERE ProductID = 102;

INSERT INTO CategoryCommend (CategoryID, PageID, Type, ProductID, ListOrderID) VALUES
(1, 2, 1, 103, 1), (1, 2, 1, 105, 2), (1, 2, 1, 101, 3), (1, 2, 1, 102, 4), (1, 2, 1, 106, 5), (1, 2, 1, 104, 6),
(1, 2, 3, 106, 2), (1, 2, 3, 105, 1),
(2, 2, 1, 107, 1), (2, 2, 1, 108, 2),
(26, 2, 1, 109, 1), (26, 2, 1, 110, 2),
(209, 2, 1, 111, 1),
(264, 2, 1, 113, 1), (264, 2, 1, 112, 2),
(5, 3, 2, 103, 1), (5, 3, 2, 102, 2),
(3, 3, 2, 101, 1),
(4, 3, 2, 105, 1), (4, 3, 2, 106, 2);

INSERT INTO ProductComment (ProductID, UserID, UserName, RankRate, CommentTitle, CommentContent, CommentDate, ReplyID, CommentState) VALUES
(101, 0, '小李', 4, '面饼劲道', '囤货很方便，就是有点咸。', NOW() - INTERVAL 1 DAY, 0, 1);

INSERT INTO ProductPoint (ProductID, Score, OrderID) VALUES
(108, 200, 1), (111, 150, 2), (110, 800, 3);

INSERT INTO ProductFreeShipping (ProductID, AreaID, DeliverFee) VALUES
(112, 1, 0.00), (112, 2, 0.00);

-- issue 10: CPS partners (666888 = the site's own promotions: adverts, eTao, special pages)
INSERT INTO CPSPartner (PartnerID, ShortName, PartnerName) VALUES
(521807, 'linktech', '领克特'), (530620, 'skyware', '天软'), (666888, 'dalravik', '本站推广'), (500001, 'emar', '亿起发'),
(510001, '51fanli', '返利网'), (540001, 'tuan800', '团800'), (550001, 'video', '视频注册'), (560001, 'edm', '邮件营销');

-- issue 8: promotion pages (1180 = the CCB card page, 1341 = Mid-Autumn, 1350 = SPDB), a panic buy not yet started, a second
-- group-buy deal, a group purchase of tissues and toothpaste delivered to Beijing only with its vouchers, the phone's sec-kill
INSERT INTO PromotionPage (PromotionPageID, PromotionPageTitle, HeaderHtml, BottomHtml, ColumnCount) VALUES
(1, '乳品专场', '<h2 class="promotion-head">乳品专场 满100减20</h2>', '<p>活动商品数量有限，售完即止。</p>', 4),
(1180, '龙卡信用卡超仟家特惠', '<h2 class="promotion-head">建行龙卡信用卡支付 享超仟家特惠价</h2>', '<p>支付方式请选择建设银行。</p>', 4),
(1341, '中秋献礼', '<h2 class="promotion-head">中秋献礼 月圆好礼</h2>', '<p>活动时间以页面公布为准。</p>', 5),
(1350, '浦发信用卡专享', '<h2 class="promotion-head">浦发银行信用卡专享</h2>', '<p>支付方式请选择浦发银行。</p>', 5);

INSERT INTO PromotionPageProduct (PromotionPageID, ProductID, ListOrderID) VALUES
(1180, 105, 1), (1180, 107, 2), (1341, 101, 1), (1341, 102, 2), (1341, 109, 3), (1350, 110, 1), (1350, 112, 2);

INSERT INTO SaleActivity (ActivityID, ActivityType, Title, HeadURL, StartDate, EndDate) VALUES
(2, 2, '整点抢购', '/Images/blank.gif', NOW() + INTERVAL 1 DAY, NOW() + INTERVAL 2 DAY);
INSERT INTO SaleGroup (SaleGroupID, ActivityID, GroupName, OrderID) VALUES (4, 2, '整点抢', 1);
INSERT INTO SalePromotion (PanicbuyGroup, ProductID, SalePromotionPrice, BuyNumType, AllowQuantity, TotalQuantity, ListOrderID) VALUES
(4, 106, 29.90, 0, 1, 20, 1);

UPDATE GroupBuy SET Description = '伊利纯牛奶250ml*24盒，团购价49.9元，全国包邮。' WHERE GroupID = 1;
INSERT INTO GroupBuy (GroupID, GroupTitle, ProductID, MarketPrice, SalePrice, StartDate, EndDate, Description) VALUES
(2, '金领冠婴儿奶粉团购', 113, 298.00, 228.00, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 10 DAY, '伊利金领冠1段900g，团购价228元（<298元）& 包邮。');

INSERT INTO GroupPurchase (GroupPurchaseID, GroupPurchaseName, TotalAmount, PayAmount, DiscountAmount, DeliverID, DeliverAmount, AllawArea, StartDate, EndDate) VALUES
(1, '维达抽纸加佳洁士牙膏套餐', 49.90, 0, 41.60, 0, 0, 1, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY);
INSERT INTO GroupPurchaseProduct (GroupPurchaseID, ProductID, Quantity) VALUES (1, 108, 3), (1, 111, 2);
INSERT INTO GroupPurchaseCode (VoucherCode, GroupPurchaseID) VALUES ('GP1001', 1), ('GP1002', 1), ('GP1003', 1);

INSERT INTO Category (CategoryID, CategoryName, ParentID, CategoryLevel, OrderID) VALUES (8, '手机数码', 2, 2, 23);
INSERT INTO Product (ProductID, CategoryID, BrandID, ProductName, ProductDesc, ProductSpec, KeyWord, TextDesc, MarketPrice, SalePrice, Inventory, UnitWeight, SaleType, ScoreRule) VALUES
(21223, 8, 0, '示例智能手机 X1', '5.5英寸 双卡双待', '黑色', '手机', '示例智能手机X1，5.5英寸屏幕。', 1299.00, 999.00, 100, 400, 0, 1);
INSERT INTO SecKill (SecKillID, ProductID, SecKillPrice, TotalQty, DailyQty, StartDate, EndDate) VALUES
(1, 21223, 1.00, 100, 5, NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 30 DAY);
