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

-- A product's sale price inside a sale group (PanicbuyGroup = SaleGroup.SaleGroupID); BuyNumType 1 = AllowQuantity per order, 0 = all units; AllowQuantity 0 = unlimited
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
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    PRIMARY KEY (PromotionActionID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
