-- ElroVia tables (MariaDB). Loaded into an empty database before data.sql.
SET NAMES utf8mb4;

-- Stored settings read through ConfigStatus (ConfigClass + ConfigName -> ConfigValue)
CREATE TABLE Config (
    ConfigClass VARCHAR(50) NOT NULL,
    ConfigName VARCHAR(50) NOT NULL,
    ConfigValue VARCHAR(200) NOT NULL DEFAULT '',
    PRIMARY KEY (ConfigClass, ConfigName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Product categories: CategoryLevel 1 = top, 2 = sub; ParentID 0 = top
CREATE TABLE Category (
    CategoryID INT NOT NULL AUTO_INCREMENT,
    CategoryName VARCHAR(50) NOT NULL,
    ParentID INT NOT NULL DEFAULT 0,
    CategoryLevel INT NOT NULL DEFAULT 1,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (CategoryID),
    KEY IX_Category_ParentID (ParentID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE Brand (
    BrandID INT NOT NULL AUTO_INCREMENT,
    BrandName VARCHAR(50) NOT NULL,
    Letter CHAR(1) NOT NULL DEFAULT '',
    BrandLogo VARCHAR(200) NOT NULL DEFAULT '',
    IsIndex TINYINT(1) NOT NULL DEFAULT 0,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (BrandID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- UnitWeight in grams; Size80/Size125/Size220 = the product has a picture of that size
CREATE TABLE Product (
    ProductID INT NOT NULL AUTO_INCREMENT,
    CategoryID INT NOT NULL,
    BrandID INT NOT NULL DEFAULT 0,
    ProductName VARCHAR(100) NOT NULL,
    ProductDesc VARCHAR(200) NOT NULL DEFAULT '',
    ProductSpec VARCHAR(50) NOT NULL DEFAULT '',
    KeyWord VARCHAR(200) NOT NULL DEFAULT '',
    TextDesc TEXT NULL,
    MarketPrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    SalePrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    Inventory INT NOT NULL DEFAULT 0,
    UnitWeight DECIMAL(10,2) NOT NULL DEFAULT 0,
    SaleType TINYINT UNSIGNED NOT NULL DEFAULT 0,
    ScoreRule INT NOT NULL DEFAULT 0,
    Size80 TINYINT(1) NOT NULL DEFAULT 1,
    Size125 TINYINT(1) NOT NULL DEFAULT 1,
    Size220 TINYINT(1) NOT NULL DEFAULT 1,
    PRIMARY KEY (ProductID),
    KEY IX_Product_CategoryID (CategoryID),
    KEY IX_Product_BrandID (BrandID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Home navigation: NavigType 0 = ChildID is a category, 1 = ChildID is a brand; CategoryID = the top category it is listed under
CREATE TABLE CategoryNavig (
    NavigID INT NOT NULL AUTO_INCREMENT,
    NavigType INT NOT NULL,
    CategoryID INT NOT NULL,
    ChildID INT NOT NULL,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (NavigID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Image ads of a page (PageID 1 = home). Type 1 slide, 2 group ad, 3 image ad, 4 text ad; CategoryID 0 = not tied to a category
CREATE TABLE RecommendImages (
    ImgID INT NOT NULL AUTO_INCREMENT,
    PageID INT NOT NULL,
    CategoryID INT NOT NULL DEFAULT 0,
    Type INT NOT NULL,
    RankRate INT NOT NULL DEFAULT 0,
    ImgTitle VARCHAR(100) NOT NULL DEFAULT '',
    ImgURL VARCHAR(200) NOT NULL DEFAULT '',
    LinkURL VARCHAR(200) NOT NULL DEFAULT '',
    ShowDate DATETIME NOT NULL,
    PRIMARY KEY (ImgID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Products shown in the home page block of a top category
CREATE TABLE IndexCategoryProduct (
    ID INT NOT NULL AUTO_INCREMENT,
    CategoryID INT NOT NULL,
    ProductID INT NOT NULL,
    ListOrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Home page ranking of a sub category (CategoryID of level 2)
CREATE TABLE IndexCategoryRank (
    ID INT NOT NULL AUTO_INCREMENT,
    CategoryID INT NOT NULL,
    ProductID INT NOT NULL,
    RankRate INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE ProductComment (
    CommentID INT NOT NULL AUTO_INCREMENT,
    ProductID INT NOT NULL,
    UserID INT NOT NULL DEFAULT 0,
    UserName VARCHAR(50) NOT NULL DEFAULT '',
    RankRate TINYINT UNSIGNED NOT NULL DEFAULT 5,
    CommentTitle VARCHAR(100) NOT NULL DEFAULT '',
    CommentContent VARCHAR(1000) NOT NULL DEFAULT '',
    CommentDate DATETIME NOT NULL,
    ReplyID INT NOT NULL DEFAULT 0,
    CommentState TINYINT UNSIGNED NOT NULL DEFAULT 1,
    PRIMARY KEY (CommentID),
    KEY IX_ProductComment_ProductID (ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ArticleType 1 = news and bulletins, 2 = shopping information, 3 = help
CREATE TABLE Article (
    ArticleID INT NOT NULL AUTO_INCREMENT,
    ArticleType INT NOT NULL,
    ArticleTitle VARCHAR(200) NOT NULL,
    ArticleContent TEXT NULL,
    CreateDate DATETIME NOT NULL,
    PRIMARY KEY (ArticleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Logo '' = text link
CREATE TABLE FriendLink (
    LinkID INT NOT NULL AUTO_INCREMENT,
    LinkName VARCHAR(50) NOT NULL,
    LinkURL VARCHAR(200) NOT NULL,
    Logo VARCHAR(200) NOT NULL DEFAULT '',
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (LinkID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Sale activities: ActivityType 1 = half-price / anniversary sale, 2 = panic buy
CREATE TABLE SaleActivity (
    ActivityID INT NOT NULL AUTO_INCREMENT,
    ActivityType INT NOT NULL,
    Title VARCHAR(100) NOT NULL DEFAULT '',
    HeadURL VARCHAR(1000) NOT NULL DEFAULT '',
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    PRIMARY KEY (ActivityID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE SaleGroup (
    SaleGroupID INT NOT NULL AUTO_INCREMENT,
    ActivityID INT NOT NULL,
    GroupName VARCHAR(50) NOT NULL DEFAULT '',
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (SaleGroupID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- A product's sale price inside a sale group (PanicbuyGroup = SaleGroup.SaleGroupID); BuyNumType 1 = AllowQuantity per order, 0 = all units (a panic buy's: the cart
-- allows no more than AllowQuantity an order); AllowQuantity 0 = unlimited
CREATE TABLE SalePromotion (
    SalePromotionID INT NOT NULL AUTO_INCREMENT,
    PanicbuyGroup INT NOT NULL,
    ProductID INT NOT NULL,
    SalePromotionPrice DECIMAL(10,2) NOT NULL,
    BuyNumType TINYINT UNSIGNED NOT NULL DEFAULT 1,
    AllowQuantity INT NOT NULL DEFAULT 0,
    TotalQuantity INT NOT NULL DEFAULT 0,
    ListOrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (SalePromotionID),
    KEY IX_SalePromotion_ProductID (ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Order-level and category promotions the cart applies (CategoryID 0 = the whole order)
CREATE TABLE PromotionAction (
    PromotionActionID INT NOT NULL AUTO_INCREMENT,
    CategoryID INT NOT NULL DEFAULT 0,
    ActionMark VARCHAR(200) NOT NULL DEFAULT '',
    ProductInd CHAR(1) NOT NULL DEFAULT 'N',
    AllowAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    SaleAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    GiftProductID INT NOT NULL DEFAULT 0,
    GiftProductQuantity INT NOT NULL DEFAULT 1,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    PRIMARY KEY (PromotionActionID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 5: the cart's gifts, bundles, action products and group-buy promotion codes
-- A product's gifts the shopper may choose once its line reaches MinQuantity units and MinAmount
CREATE TABLE ProductGift (
    GiftID INT NOT NULL AUTO_INCREMENT,
    ProductID INT NOT NULL,
    GiftProductID INT NOT NULL,
    GiftQuantity INT NOT NULL DEFAULT 1,
    MinQuantity INT NOT NULL DEFAULT 1,
    MinAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    CanUsePromotionCode TINYINT(1) NOT NULL DEFAULT 1,
    PRIMARY KEY (GiftID),
    KEY IX_ProductGift_ProductID (ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Bundles: their products (ProductGroupDetail) at sale price, less GroupPrice
CREATE TABLE ProductGroup (
    ProductGroupID INT NOT NULL AUTO_INCREMENT,
    ProductGroupName VARCHAR(100) NOT NULL,
    GroupPrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    ScoreRule INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ProductGroupID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE ProductGroupDetail (
    ID INT NOT NULL AUTO_INCREMENT,
    ProductGroupID INT NOT NULL,
    ProductID INT NOT NULL,
    ProductQuantity INT NOT NULL DEFAULT 1,
    PRIMARY KEY (ID),
    KEY IX_ProductGroupDetail_ProductGroupID (ProductGroupID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- The products whose amount a PromotionAction with ProductInd 'Y' counts
CREATE TABLE PromotionActionProduct (
    PromotionActionID INT NOT NULL,
    ProductID INT NOT NULL,
    PRIMARY KEY (PromotionActionID, ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Promotion codes sold on group-buy sites: Quantity units of ProductID, paid there; usable until EndDate while OrderID = 0 (the order that used it)
CREATE TABLE GroupPromotionCode (
    PromotionCode VARCHAR(50) NOT NULL,
    ProductID INT NOT NULL,
    Quantity INT NOT NULL DEFAULT 1,
    EndDate DATETIME NOT NULL,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (PromotionCode)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 3: members, areas, addresses, favourites, scores, balance, prepaid cards, mail queue, password retrieve codes
-- Accounts of the membership provider (stubs/MariaDbMembershipProvider.cs, standing in for SQL Server's); salted PBKDF2 hashes
CREATE TABLE Membership (
    UserName VARCHAR(50) NOT NULL,
    Email VARCHAR(100) NOT NULL,
    PasswordHash VARCHAR(100) NOT NULL,
    PasswordSalt VARCHAR(50) NOT NULL,
    IsLockedOut TINYINT(1) NOT NULL DEFAULT 0,
    FailedPasswordAttemptCount INT NOT NULL DEFAULT 0,
    CreateDate DATETIME NOT NULL,
    LastLoginDate DATETIME NULL,
    LastPasswordChangedDate DATETIME NOT NULL,
    LastLockoutDate DATETIME NULL,
    PRIMARY KEY (UserName),
    UNIQUE KEY UX_Membership_Email (Email)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Members of the shop (UserID from 10001: 10000 is the anonymous ticket). Sex 0 unknown, 1 male, 2 female; CurrSocer = current score;
-- RealName..ZipCode = the personal info (PerfectUserInfo)
CREATE TABLE UserInfo (
    UserID INT NOT NULL AUTO_INCREMENT,
    UserName VARCHAR(50) NOT NULL,
    UserEmail VARCHAR(100) NOT NULL,
    UserType INT NOT NULL DEFAULT 1,
    Sex TINYINT UNSIGNED NOT NULL DEFAULT 0,
    Birthday DATE NULL,
    RecommendUser VARCHAR(50) NOT NULL DEFAULT '',
    RealName VARCHAR(50) NOT NULL DEFAULT '',
    AreaID INT NOT NULL DEFAULT 0,
    Address VARCHAR(200) NOT NULL DEFAULT '',
    Telephone VARCHAR(30) NOT NULL DEFAULT '',
    Cellphone VARCHAR(30) NOT NULL DEFAULT '',
    ZipCode VARCHAR(10) NOT NULL DEFAULT '',
    Balance DECIMAL(10,2) NOT NULL DEFAULT 0,
    CurrSocer INT NOT NULL DEFAULT 0,
    IsActivation TINYINT(1) NOT NULL DEFAULT 0,
    RegisterDate DATETIME NOT NULL,
    PRIMARY KEY (UserID),
    UNIQUE KEY UX_UserInfo_UserName (UserName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 AUTO_INCREMENT=10001;

-- AreaLevel 1 = province, 2 = city, 3 = district; ParentID 0 = province
CREATE TABLE Areas (
    AreaID INT NOT NULL,
    AreaName VARCHAR(50) NOT NULL,
    AreaLevel INT NOT NULL,
    ParentID INT NOT NULL DEFAULT 0,
    WareHouse SMALLINT NOT NULL DEFAULT 1,
    PRIMARY KEY (AreaID),
    KEY IX_Areas_ParentID (ParentID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE UserAddress (
    UserAddressID INT NOT NULL AUTO_INCREMENT,
    UserID INT NOT NULL,
    AddressTitle VARCHAR(50) NOT NULL DEFAULT '',
    RealName VARCHAR(50) NOT NULL DEFAULT '',
    AreaID INT NOT NULL DEFAULT 0,
    Address VARCHAR(200) NOT NULL DEFAULT '',
    ZipCode VARCHAR(10) NOT NULL DEFAULT '',
    Telephone VARCHAR(30) NOT NULL DEFAULT '',
    Cellphone VARCHAR(30) NOT NULL DEFAULT '',
    Email VARCHAR(100) NOT NULL DEFAULT '',
    IsDefault TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (UserAddressID),
    KEY IX_UserAddress_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE Favorites (
    FavoriteID INT NOT NULL AUTO_INCREMENT,
    UserID INT NOT NULL,
    ProductID INT NOT NULL,
    AddTime DATETIME NOT NULL,
    PRIMARY KEY (FavoriteID),
    UNIQUE KEY UX_Favorites_User_Product (UserID, ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- RecordType 3 = score for a recommended member's registration (UserInfoWebService.CPSScoreCode)
CREATE TABLE UserScoreRecord (
    RecordID INT NOT NULL AUTO_INCREMENT,
    UserID INT NOT NULL,
    Score INT NOT NULL,
    RecordType INT NOT NULL,
    Flag CHAR(1) NOT NULL DEFAULT 'N',
    RecordTime DATETIME NOT NULL,
    PRIMARY KEY (RecordID),
    KEY IX_UserScoreRecord_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Prepaid cards a member tops his balance up with (UserInforModule.InsertBalanceRecord)
CREATE TABLE PrepaidCard (
    CardID VARCHAR(30) NOT NULL,
    Amount DECIMAL(10,2) NOT NULL,
    IsUsed TINYINT(1) NOT NULL DEFAULT 0,
    UsedUserID INT NOT NULL DEFAULT 0,
    UsedTime DATETIME NULL,
    PRIMARY KEY (CardID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE UserBalanceRecord (
    RecordID INT NOT NULL AUTO_INCREMENT,
    UserID INT NOT NULL,
    CardID VARCHAR(30) NOT NULL DEFAULT '',
    RecordType INT NOT NULL,
    UseAmount DECIMAL(10,2) NOT NULL,
    AfterAmount DECIMAL(10,2) NOT NULL,
    RecordTime DATETIME NOT NULL,
    PRIMARY KEY (RecordID),
    KEY IX_UserBalanceRecord_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Mail queued by MailService.AddMailToSend; another program sends it (body = Mail/Template page of the group with ?KeyData).
-- MailGroupID 1000 registration mail (MailRegister.aspx), 1001 activation mail (MailUserActivation.aspx), 2000 order notice
CREATE TABLE MailQueue (
    MailID INT NOT NULL AUTO_INCREMENT,
    MailGroupID VARCHAR(10) NOT NULL,
    ToEmail VARCHAR(100) NOT NULL,
    CcEmail VARCHAR(200) NOT NULL DEFAULT '',
    KeyData VARCHAR(1000) NOT NULL DEFAULT '',
    SendTime DATETIME NOT NULL,
    IsSent TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (MailID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Codes of the password reset mails (UserInforModule.RetrievePassword); valid for the days the caller gives, used once
CREATE TABLE RetrievePassword (
    GUID VARCHAR(36) NOT NULL,
    UserID INT NOT NULL,
    CreateDate DATETIME NOT NULL,
    IsUsed TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (GUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Order headers (Dalravik.DB.Entity.Order); read here by OrderModule.GetUserOrder(userID, top), written by the checkout
CREATE TABLE Orders (
    OrderID INT NOT NULL AUTO_INCREMENT,
    OrderUser INT NOT NULL,
    OrderStatus TINYINT UNSIGNED NOT NULL DEFAULT 1,
    OrderType TINYINT UNSIGNED NOT NULL DEFAULT 1,
    OrderTime DATETIME NOT NULL,
    PaymentType TINYINT UNSIGNED NOT NULL DEFAULT 0,
    PaymentStatus TINYINT UNSIGNED NOT NULL DEFAULT 0,
    TotalAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    TotalWeight DECIMAL(10,2) NOT NULL DEFAULT 0,
    PayAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    UsedBalance DECIMAL(10,2) NOT NULL DEFAULT 0,
    UserAddress INT NOT NULL DEFAULT 0,
    DeliverID TINYINT UNSIGNED NOT NULL DEFAULT 0,
    DeliverStatus TINYINT UNSIGNED NOT NULL DEFAULT 0,
    DeliverAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    RequestTime VARCHAR(50) NOT NULL DEFAULT '',
    RequestContent VARCHAR(500) NOT NULL DEFAULT '',
    OrderSocre INT NOT NULL DEFAULT 0,
    WareHouse SMALLINT NOT NULL DEFAULT 0,
    PromotionCode VARCHAR(50) NOT NULL DEFAULT '',
    PaymentTime DATETIME NULL,
    PRIMARY KEY (OrderID),
    KEY IX_Orders_OrderUser (OrderUser)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 11: the girl contest: entrants and their members' votes (VoteNum = count of votes; VoteDate gives the week's ranking)
CREATE TABLE Girl (
    BeautyID INT NOT NULL AUTO_INCREMENT,
    UserName VARCHAR(50) NOT NULL,
    PRIMARY KEY (BeautyID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE GirlVote (
    VoteID INT NOT NULL AUTO_INCREMENT,
    BeautyID INT NOT NULL,
    UserID INT NOT NULL,
    UserIP VARCHAR(50) NOT NULL DEFAULT '',
    VoteDate DATETIME NOT NULL,
    PRIMARY KEY (VoteID),
    KEY IX_GirlVote_BeautyID (BeautyID, VoteDate)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 11: group-buy deals of a product (the girl index lists the running ones)
CREATE TABLE GroupBuy (
    GroupID INT NOT NULL AUTO_INCREMENT,
    GroupTitle VARCHAR(100) NOT NULL,
    ProductID INT NOT NULL,
    MarketPrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    SalePrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    Description VARCHAR(500) NOT NULL DEFAULT '',
    Area INT NOT NULL DEFAULT 0, -- the warehouse area (UserArea.AreaID) the deal is shown in, 0 = all
    PRIMARY KEY (GroupID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 6: checkout and orders (Orders.PromotionCode = the coupon used; Areas.WareHouse = the warehouse serving a province)
CREATE TABLE OrderStatus (
    OrderStatusID TINYINT UNSIGNED NOT NULL,
    OrderStatusName VARCHAR(20) NOT NULL,
    PRIMARY KEY (OrderStatusID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE OrderType (
    OrderTypeID TINYINT UNSIGNED NOT NULL,
    OrderTypeName VARCHAR(20) NOT NULL,
    PRIMARY KEY (OrderTypeID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE OrderDetail (
    ID INT NOT NULL AUTO_INCREMENT,
    OrderID INT NOT NULL,
    ProductID INT NOT NULL,
    UnitPrice DECIMAL(10,2) NOT NULL DEFAULT 0,
    Quantity SMALLINT NOT NULL,
    IsGift TINYINT(1) NOT NULL DEFAULT 0,
    Amount DECIMAL(10,2) NOT NULL DEFAULT 0,
    CommentState TINYINT UNSIGNED NOT NULL DEFAULT 0, -- 1 = the member commented on the product (EnumUtils.CommentState)
    PRIMARY KEY (ID),
    KEY IX_OrderDetail_OrderID (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- PromotionType 0/1 = a sale promotion (PromotionID = SalePromotionID, PromotionAmount = saving per unit), 2 = bundle, 3 = CCB card discount
CREATE TABLE OrderPromotion (
    ID INT NOT NULL AUTO_INCREMENT,
    OrderID INT NOT NULL,
    PromotionID INT NOT NULL,
    PromotionAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    PromotionQuantity SMALLINT NOT NULL DEFAULT 1,
    PromotionType TINYINT UNSIGNED NOT NULL,
    PRIMARY KEY (ID),
    KEY IX_OrderPromotion_OrderID (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE InvoiceType (
    InvoiceTypeID TINYINT UNSIGNED NOT NULL,
    InvoiceTypeName VARCHAR(20) NOT NULL,
    PRIMARY KEY (InvoiceTypeID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE OrderInvoice (
    OrderID INT NOT NULL,
    InvoiceTitle VARCHAR(100) NOT NULL DEFAULT '',
    InvoiceType TINYINT UNSIGNED NOT NULL,
    InvoiceTotal DECIMAL(10,2) NOT NULL,
    PRIMARY KEY (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- IDs 1 and 2 = cash on delivery (PaymentStatus 2), above 10 = paid online (SubmitOrder.aspx branches on the ID and OrderPaymentGroup:
-- 2 Alipay, 3 99bill (Bankcode '-' = 99bill's own page, else the bank), 4 bank direct by ID (15 CCB, 16 ICBC), 5 Tenpay, 6 CMB, 7 SPDB, 8 Yeepay, 9 BOC)
CREATE TABLE OrderPaymentType (
    OrderPaymentTypeID INT NOT NULL,
    OrderPaymentTypeName VARCHAR(50) NOT NULL,
    OrderPaymentGroup INT NOT NULL,
    Bankcode VARCHAR(20) NOT NULL DEFAULT '',
    PRIMARY KEY (OrderPaymentTypeID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE Deliver (
    DeliverID TINYINT UNSIGNED NOT NULL,
    DeliverName VARCHAR(50) NOT NULL,
    DeliverDesc VARCHAR(200) NOT NULL DEFAULT '',
    PRIMARY KEY (DeliverID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- A deliver's fee to a province (AreaID of level 1): BasePrice up to BaseWeight kg, AddPrice for each further kg started;
-- free from FreeAmount (0 = never). A province without rows is not delivered to.
CREATE TABLE DeliverFee (
    DeliverID TINYINT UNSIGNED NOT NULL,
    AreaID INT NOT NULL,
    BasePrice DECIMAL(10,2) NOT NULL,
    BaseWeight DECIMAL(10,2) NOT NULL,
    AddPrice DECIMAL(10,2) NOT NULL,
    FreeAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (DeliverID, AreaID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Products with their own delivery fee (DeliverFee) to a province (AreaID 0 = everywhere)
CREATE TABLE ProductFreeShipping (
    ProductID INT NOT NULL,
    AreaID INT NOT NULL DEFAULT 0,
    DeliverFee DECIMAL(10,2) NOT NULL,
    PRIMARY KEY (ProductID, AreaID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Products the warehouse does not deliver in its areas
CREATE TABLE ProductWareHouse (
    ProductID INT NOT NULL,
    WareHouse SMALLINT NOT NULL,
    PRIMARY KEY (ProductID, WareHouse)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Prices for payment with a CCB card (ProductModule.GetCCBSalePrice)
CREATE TABLE CCBSalePrice (
    ProductID INT NOT NULL,
    SalePrice DECIMAL(10,2) NOT NULL,
    PRIMARY KEY (ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Coupons: PromotionType 1 = PromotionAmount off, 2 = pay PromotionAmount percent; from OrderAmount spent (of the products of
-- PromotionPageID when it is not 0); AllowReUsed 0 = once a member; UsedLimit = orders in all (0 = no limit); CrossPromotionInd 'N' = not
-- with an order-level gift
CREATE TABLE PromotionCode (
    CodeValue VARCHAR(50) NOT NULL,
    PromotionTitle VARCHAR(100) NOT NULL DEFAULT '',
    StartTime DATETIME NOT NULL,
    EndTime DATETIME NOT NULL,
    UsedLimit INT NOT NULL DEFAULT 0,
    PromotionCodeStatus TINYINT UNSIGNED NOT NULL DEFAULT 1,
    PromotionAmount DECIMAL(10,2) NOT NULL,
    OrderAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    AllowReUsed TINYINT(1) NOT NULL DEFAULT 0,
    PromotionCodeGroup TINYINT UNSIGNED NOT NULL DEFAULT 0,
    PromotionType TINYINT UNSIGNED NOT NULL DEFAULT 1,
    PromotionPageID INT NOT NULL DEFAULT 0,
    CrossPromotionInd CHAR(1) NOT NULL DEFAULT 'Y',
    PRIMARY KEY (CodeValue)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Products of a promotion page (a coupon with PromotionPageID counts only these)
CREATE TABLE PromotionPageProduct (
    PromotionPageID INT NOT NULL,
    ProductID INT NOT NULL,
    ListOrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (PromotionPageID, ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Members signed in through a partner (Customer 'Alipay'); UserInforModule.CheckJointUser
CREATE TABLE JointUser (
    Customer VARCHAR(20) NOT NULL,
    JointUserID VARCHAR(50) NOT NULL,
    UserID INT NOT NULL,
    Email VARCHAR(100) NOT NULL DEFAULT '',
    RealName VARCHAR(50) NOT NULL DEFAULT '',
    Gender VARCHAR(10) NOT NULL DEFAULT '',
    Telephone VARCHAR(30) NOT NULL DEFAULT '',
    Mobile VARCHAR(30) NOT NULL DEFAULT '',
    PRIMARY KEY (Customer, JointUserID),
    KEY IX_JointUser_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Orders placed by a visitor who came through a CPS partner (the CPSinfo cookie)
CREATE TABLE CPSOrders (
    OrderID INT NOT NULL,
    PartnerID VARCHAR(50) NOT NULL,
    PUserID VARCHAR(50) NOT NULL DEFAULT '',
    OrderTime DATETIME NOT NULL,
    PRIMARY KEY (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Order lines bought in a running group-buy deal
CREATE TABLE GroupBuyOrder (
    GroupID INT NOT NULL,
    OrderID INT NOT NULL,
    ProductID INT NOT NULL,
    Quantity INT NOT NULL,
    PRIMARY KEY (GroupID, OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 4: the catalogue's recommendations, questions and points shop
-- Recommended products of a category on a page: PageID 2 = channel (Type 1 = top block, 3 = hot list), 3 = category list (Type 2)
CREATE TABLE CategoryCommend (
    ID INT NOT NULL AUTO_INCREMENT,
    CategoryID INT NOT NULL,
    PageID INT NOT NULL,
    Type INT NOT NULL,
    ProductID INT NOT NULL,
    ListOrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    KEY IX_CategoryCommend_CategoryID (CategoryID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Questions about a product (Product/Consulting.aspx); UserID 10000 = anonymous
CREATE TABLE ProductFeedBack (
    FeedBackID INT NOT NULL AUTO_INCREMENT,
    ProductID INT NOT NULL,
    UserID INT NOT NULL,
    UserMail VARCHAR(100) NOT NULL DEFAULT '',
    NickName VARCHAR(50) NOT NULL DEFAULT '',
    Content VARCHAR(1000) NOT NULL DEFAULT '',
    CreateDate DATETIME NOT NULL,
    PRIMARY KEY (FeedBackID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Products of the points shop (Product/ProductPoint.aspx) and the score each costs
CREATE TABLE ProductPoint (
    ID INT NOT NULL AUTO_INCREMENT,
    ProductID INT NOT NULL,
    Score INT NOT NULL,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 9: the phone numbers of recharge orders (Orders.OrderType 3); RechargeStatus 1 = waiting, 2 = recharged
CREATE TABLE RechargeOrder (
    OrderID INT NOT NULL,
    RechargeNumber VARCHAR(20) NOT NULL,
    RechargeStatus TINYINT UNSIGNED NOT NULL DEFAULT 1,
    PRIMARY KEY (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- The wave that recharged a recharge order (VirtualOrderModule.InsertVirtualWaveInfo, the values its caller gives)
CREATE TABLE VirtualWaveInfo (
    ID INT NOT NULL AUTO_INCREMENT,
    OrderID INT NOT NULL,
    WaveType INT NOT NULL,
    WaveStatus INT NOT NULL,
    Creator VARCHAR(50) NOT NULL,
    Modifier VARCHAR(50) NOT NULL,
    RechargeType INT NOT NULL,
    RechargeStatus INT NOT NULL,
    OrderStatus INT NOT NULL,
    CreateTime DATETIME NOT NULL,
    PRIMARY KEY (ID),
    KEY IX_VirtualWaveInfo_OrderID (OrderID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 10: CPS partners (ShortName: the name a partner's link may carry instead of the id), the members who came through a
-- partner or a member's invitation (IntroducerID; Type = the CPSinfo cookie's type), and the visits through an advert
CREATE TABLE CPSPartner (
    PartnerID INT NOT NULL,
    ShortName VARCHAR(20) NOT NULL,
    PartnerName VARCHAR(50) NOT NULL,
    PRIMARY KEY (PartnerID),
    UNIQUE KEY IX_CPSPartner_ShortName (ShortName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE CPSUser (
    UserID INT NOT NULL,
    IntroducerID INT NOT NULL,
    SourceUserID VARCHAR(50) NOT NULL DEFAULT '',
    SourceIP VARCHAR(50) NOT NULL,
    SourceURL VARCHAR(500) NOT NULL,
    Type TINYINT UNSIGNED NOT NULL,
    VisitDate DATETIME NOT NULL,
    PRIMARY KEY (UserID),
    KEY IX_CPSUser_IntroducerID (IntroducerID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE AdvertRecord (
    RecordID INT NOT NULL AUTO_INCREMENT,
    AdvertCode VARCHAR(50) NOT NULL,
    FromUrl VARCHAR(500) NOT NULL,
    VisitIP VARCHAR(50) NOT NULL,
    VisitTime DATETIME NOT NULL,
    PRIMARY KEY (RecordID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- issue 8: promotion pages, group purchases ordered with voucher codes, sec-kill
-- Promotion pages (ArticlePage/Promotions.aspx?ptID=); their products are PromotionPageProduct rows
CREATE TABLE PromotionPage (
    PromotionPageID INT NOT NULL,
    PromotionPageTitle VARCHAR(100) NOT NULL,
    HeaderHtml TEXT NULL,
    BottomHtml TEXT NULL,
    ColumnCount INT NOT NULL DEFAULT 5,
    PRIMARY KEY (PromotionPageID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Group purchases sold on group-buy sites: a voucher code (GroupPurchaseCode) orders their products (GroupPurchaseProduct) for
-- TotalAmount, PayAmount of it still to pay; DeliverID 0 = EMS at its fee, else DeliverAmount; AllawArea = the one province
-- delivered to (0 = all)
CREATE TABLE GroupPurchase (
    GroupPurchaseID INT NOT NULL AUTO_INCREMENT,
    GroupPurchaseName VARCHAR(100) NOT NULL,
    TotalAmount DECIMAL(10,2) NOT NULL,
    PayAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    DiscountAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    DeliverID TINYINT UNSIGNED NOT NULL DEFAULT 0,
    DeliverAmount DECIMAL(10,2) NOT NULL DEFAULT 0,
    AllawArea INT NOT NULL DEFAULT 0,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    PRIMARY KEY (GroupPurchaseID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE GroupPurchaseProduct (
    GroupPurchaseID INT NOT NULL,
    ProductID INT NOT NULL,
    Quantity INT NOT NULL DEFAULT 1,
    PRIMARY KEY (GroupPurchaseID, ProductID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- OrderID = the order that used the voucher (0 = unused)
CREATE TABLE GroupPurchaseCode (
    VoucherCode VARCHAR(50) NOT NULL,
    GroupPurchaseID INT NOT NULL,
    OrderID INT NOT NULL DEFAULT 0,
    PRIMARY KEY (VoucherCode)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Sec-kills of a product at SecKillPrice while running, one a member; no more once today's orders (OrderSecKill) reach DailyQty or TotalQty
CREATE TABLE SecKill (
    SecKillID INT NOT NULL AUTO_INCREMENT,
    ProductID INT NOT NULL,
    SecKillPrice DECIMAL(10,2) NOT NULL,
    TotalQty INT NOT NULL,
    DailyQty INT NOT NULL,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    PRIMARY KEY (SecKillID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE OrderSecKill (
    ID INT NOT NULL AUTO_INCREMENT,
    SecKillID INT NOT NULL,
    OrderID INT NOT NULL,
    UserID INT NOT NULL,
    CreateDate DATETIME NOT NULL,
    PRIMARY KEY (ID),
    KEY IX_OrderSecKill_SecKillID (SecKillID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
