-- Database of the CMS (T-SQL for SQL Server 2012 or later; batches separated by GO).
-- Use a case-insensitive collation (the code spells names in mixed case).
-- Columns named "x as (y)" are a second name of column y that some code reads.

-- Articles
create table t_article (
    id int identity(1,1) primary key,
    title nvarchar(255) default '',
    forecolor nvarchar(20) default '',
    classid int default 0,
    classname nvarchar(50) default '',
    catagoryid int default 0,
    catagoryname nvarchar(50) default '',
    author nvarchar(50) default '',
    source nvarchar(100) default '',
    link nvarchar(255) default '',
    keyword nvarchar(100) default '',
    ipaddress nvarchar(50) default '',
    iscomment int default 0,
    ischeck int default 0,
    specialid int default 0,
    ishide int default 0,
    istop int default 0,
    type int default 0,
    totalviews int default 0,
    commenthits int default 0,
    showword int default 0,
    ispic int default 0,
    html int default 0,
    flash int default 0,
    commend int default 0,
    head int default 0,
    content ntext default '',
    filename nvarchar(255) default '',
    imgfile nvarchar(255) default '',
    addtime datetime default getdate(),
    orderid int default 0,
    hits as (totalviews)
);
GO

-- Columns (st_class numbers ClassID itself)
create table t_class (
    ClassID int primary key,
    ChannelID int default 0,
    ClassName nvarchar(50) default '',
    ClassType int default 0,
    OpenType int default 0,
    ParentID int default 0,
    ParentPath nvarchar(255) default '',
    Depth int default 0,
    RootID int default 0,
    Child int default 0,
    arrChildID ntext default '',
    PrevID int default 0,
    NextID int default 0,
    OrderID int default 0,
    Readme nvarchar(1000) default '',
    Setting int default 0,
    LinkUrl nvarchar(255) default '',
    ClassPicUrl nvarchar(255) default '',
    ClassDir nvarchar(100) default '',
    ParentDir ntext default '',
    SkinID int default 0,
    TemplateID int default 0,
    ShowOnTop int default 0,
    ShowOnIndex int default 0,
    IsElite int default 0,
    EnableAdd int default 0,
    EnableProtect int default 0,
    MaxPerPage int default 0,
    DefaultItemTemplate int default 0,
    DefaultItemSkin int default 0,
    ItemListOrderType int default 0,
    ItemOpenType int default 0,
    ItemCount int default 0,
    ClassPurview int default 0,
    EnableComment int default 0,
    CheckComment int default 0,
    PresentExp int default 0,
    listpagetemplate nvarchar(255) default '',
    contentpagetemplate nvarchar(255) default '',
    contentpageformat nvarchar(100) default ''
);
GO

create table t_post (
    PostID int identity(1,1) primary key,
    filename nvarchar(255) default ''
);
GO

-- Channels
create table T_Channel (
    ChannelID int identity(1,1) primary key,
    orders int default 0,
    ColorModes int default 0,
    FontModes int default 0,
    ChannelName nvarchar(50) default '',
    Caption nvarchar(255) default '',
    ChannelDir nvarchar(100) default '',
    StopChannel int default 0,
    IsHidden int default 0,
    LinkTarget int default 0,
    ChannelType int default 0,
    ChannelUrl nvarchar(255) default '',
    modules int default 0,
    ModuleName nvarchar(50) default '',
    BindDomain int default 0,
    DomainName nvarchar(255) default '',
    ChannelSkin int default 0,
    IsCreateHtml int default 0,
    HtmlExtName nvarchar(20) default '',
    StopUpload int default 0,
    MaxFileSize int default 0,
    UpFileType nvarchar(255) default '',
    IsAuditing int default 0,
    AppearGrade int default 0,
    PostGrade int default 0,
    LeastString int default 0,
    MaxString int default 0,
    PaginalNum int default 0,
    LeastHotHist int default 0,
    Channel_Setting ntext default '',
    listpagenames nvarchar(255) default '',
    contentpagenames nvarchar(255) default '',
    specialpagenames nvarchar(255) default '',
    setEditor nvarchar(50) default '',
    DomainPath nvarchar(255) default ''
);
GO

-- Ads and ad places
create table T_Adlist (
    id int identity(1,1) primary key,
    boardid int default 0,
    title nvarchar(100) default '',
    url nvarchar(255) default '',
    picurl nvarchar(255) default '',
    Readme nvarchar(1000) default '',
    AdCode ntext default '',
    height int default 0,
    width int default 0,
    topmargin int default 0,
    sidemargin int default 0,
    startime datetime default getdate(),
    type int default 0,
    isFlash int default 0,
    IsLock int default 0,
    orderid int default 0,
    flag as (type)
);
GO

create table T_AdPlace (
    boardid int identity(1,1) primary key,
    BoardName nvarchar(50) default '',
    Readme nvarchar(1000) default '',
    AdRate int default 0,
    FileName nvarchar(100) default '',
    Maxads int default 0,
    useup int default 0,
    id as (boardid),
    title as (BoardName)
);
GO

-- Specials
create table T_Special (
    SpecialID int identity(1,1) primary key,
    ChannelID int,
    SpecialName nvarchar(100) default '',
    Topicformat nvarchar(255),
    Readme ntext,
    orders int default 0,
    Reopen int,
    SpecialDir nvarchar(100) default '',
    ChangeLink int,
    SpecialUrl nvarchar(255),
    isUpdate int,
    PicUrl nvarchar(255) default '',
    specialtemplate nvarchar(255) default '',
    orderid int default 0,
    id as (SpecialID)
);
GO

-- Comments (st_Comment writes both sets of names)
create table T_COMMENT (
    id int identity(1,1) primary key,
    articleId int default 0,
    GoodsId int default 0,
    UserName nvarchar(50) default '',
    addtime datetime default getdate(),
    commenttime datetime default getdate(),
    commentgrade int default 0,
    content ntext default '',
    commentcont ntext default '',
    State int default 0,
    AuditState int default 0,
    audittime datetime,
    auditid nvarchar(50) default '',
    IpAddress nvarchar(50) default '',
    type int default 0
);
GO

create table t_goods (
    goodsid int identity(1,1) primary key,
    goodsname nvarchar(100) default ''
);
GO

-- Administrators, roles and the role menu
create table t_admin (
    id int identity(1,1) primary key,
    username nvarchar(50) default '',
    password nvarchar(50) default '',
    lastloginip nvarchar(50) default '',
    lastlogintime datetime default getdate(),
    logintimes int default 0,
    depart nvarchar(50) default '',
    roleid int default 0
);
GO

create table blog_Roles (
    RoleID int identity(1,1) primary key,
    Description nvarchar(50) default ''
);
GO

create table blog_PermissionCategories (
    CategoryID int identity(1,1) primary key,
    Description nvarchar(50) default '',
    OrderID int default 0
);
GO

create table blog_Permissions (
    PermissionID int identity(1,1) primary key,
    Description nvarchar(50) default '',
    CategoryID int default 0,
    Url nvarchar(255) default '',
    OrderID int default 0
);
GO

create table blog_RolePermissions (
    RoleID int default 0,
    PermissionID int default 0
);
GO

-- Home slides, announcements
create table blog_slide (
    id int identity(1,1) primary key,
    title nvarchar(100) default '',
    linkurl nvarchar(255) default '',
    picurl nvarchar(255) default '',
    addtime datetime default getdate(),
    orderid int default 0
);
GO

create table T_Placard (
    ID int identity(1,1) primary key,
    title nvarchar(255) default '',
    Content nvarchar(4000) default '',
    AddTime datetime default getdate()
);
GO

-- Site settings
create table t_website (
    id int identity(1,1) primary key,
    site_name nvarchar(100) default '',
    site_title nvarchar(255) default '',
    subtitle nvarchar(255) default '',
    site_url nvarchar(255) default '',
    site_domain nvarchar(255) default '',
    site_keyword nvarchar(255) default '',
    site_email nvarchar(100) default '',
    site_copyright nvarchar(1000) default '',
    tblogscount int default 0,
    yBlogsCount int default 0,
    AllBlogCount int default 0,
    CommentCount int default 0,
    UserCount int default 0,
    Score_Login int default 0,
    Score_Post int default 0,
    Score_Comment int default 0,
    Score_DelPost int default 0,
    Score_Reg int default 0,
    is_enreg int default 0,
    site_friends ntext default '',
    log_count int default 0,
    comment_count int default 0,
    message_count int default 0,
    user_count int default 0,
    reg_text ntext default '',
    lockip ntext default '',
    is_code_reg int default 0,
    is_code_login int default 0,
    is_code_comment int default 0,
    is_code_addblog int default 0,
    sitecount int default 0,
    ischeck int default 0
);
GO

create table blog_config (
    id int identity(1,1) primary key,
    site_name nvarchar(100) default '',
    site_title nvarchar(255) default '',
    subtitle nvarchar(255) default '',
    site_url nvarchar(255) default '',
    site_domain nvarchar(255) default '',
    site_keyword nvarchar(255) default '',
    site_email nvarchar(100) default '',
    site_copyright nvarchar(1000) default '',
    tblogscount int default 0,
    yBlogsCount int default 0,
    AllBlogCount int default 0,
    CommentCount int default 0,
    UserCount int default 0,
    Score_Login int default 0,
    Score_Post int default 0,
    Score_Comment int default 0,
    Score_DelPost int default 0,
    Score_Reg int default 0,
    is_enreg int default 0,
    site_friends ntext default '',
    log_count int default 0,
    comment_count int default 0,
    message_count int default 0,
    user_count int default 0,
    reg_text ntext default '',
    lockip ntext default '',
    is_code_reg int default 0,
    is_code_login int default 0,
    is_code_comment int default 0,
    is_code_addblog int default 0,
    sitecount int default 0,
    ischeck int default 0,
    site_placard ntext default '',
    contentnum int default 0,
    visitnum int default 0,
    scoreset nvarchar(255) default ''
);
GO

-- Search keywords
create table t_keyword (
    KeyID int identity(1,1) primary key,
    KeyWord nvarchar(50) default ''
);
GO

-- Photo albums and photos
create table t_photoAlbums (
    id int identity(1,1) primary key,
    Title nvarchar(255) default '',
    Content ntext default '',
    Author nvarchar(50) default '',
    UserID int default 0,
    PostDate datetime default getdate(),
    ClassID int default 0,
    IpAddress nvarchar(50) default '',
    IsHide int default 0,
    IsComment int default 0,
    catagoryid int default 0,
    TotalViews int default 0,
    IsTop int default 0,
    FileName nvarchar(255) default '',
    CommentHits int default 0,
    type int default 0,
    fname nvarchar(255) default '',
    TagID nvarchar(50) default '',
    TagName nvarchar(100) default '',
    classname nvarchar(50) default '',
    isbest int default 0,
    ischeck int default 0,
    filepath nvarchar(255) default '',
    fileext nvarchar(20) default '',
    filesize int default 0,
    photo_width nvarchar(20) default '',
    photo_height nvarchar(20) default '',
    catagoryname nvarchar(50) default '',
    flash int default 0,
    commend int default 0,
    keyword nvarchar(100) default '',
    specialid int default 0,
    imgfile nvarchar(255) default '',
    simgfile nvarchar(255) default ''
);
GO

create table t_photo (
    id int identity(1,1) primary key,
    albumsid int default 0,
    title nvarchar(255) default '',
    content ntext default '',
    ipaddress nvarchar(50) default '',
    type int default 0,
    fname nvarchar(255) default '',
    filepath nvarchar(255) default ''
);
GO

create table blog_photo (
    postid int identity(1,1) primary key,
    classid int default 0,
    catagoryid int default 0,
    postdate datetime default getdate(),
    totalviews int default 0,
    filename nvarchar(255) default '',
    author nvarchar(50) default ''
);
GO

create table blog_catagory (
    catagoryid int identity(1,1) primary key,
    catagoryname nvarchar(50) default '',
    num int default 0,
    username nvarchar(50) default '',
    catagorytype int default 0
);
GO

-- Polls, guestbook, friend links
create table t_vote (
    id int identity(1,1) primary key,
    votetitle nvarchar(255) default '',
    vote nvarchar(1000) default '',
    votenum nvarchar(1000) default '',
    votetype int default 0,
    flag int default 0
);
GO

create table book (
    id int identity(1,1) primary key,
    qx int default 0,
    liuyantitle nvarchar(255) default '',
    liuyangcontent ntext default '',
    liuyantitme datetime default getdate()
);
GO

create table t_links (
    id int identity(1,1) primary key,
    title nvarchar(100) default '',
    url nvarchar(255) default '',
    logo nvarchar(255) default '',
    orderid int default 0,
    ispass int default 0,
    issys int default 0,
    username nvarchar(50) default ''
);
GO

-- Rows a fresh install needs

-- Administrator admin, password admin888 (stored as Tools.md5 gives it)
insert into t_admin (username, password, depart, roleid) values (N'admin', N'7FEF6171469E80D32C0559F88B377245', N'', 1);
GO

insert into blog_Roles (Description) values (N'超级管理员');
insert into blog_Roles (Description) values (N'管理员');
insert into blog_Roles (Description) values (N'编辑');
GO

insert into t_website (site_name, site_title, subtitle, site_url, site_domain, site_keyword, site_email, site_copyright) values (N'我的网站', N'我的网站', N'', N'http://127.0.0.1:8080/', N'127.0.0.1', N'新闻,图片', N'admin@localhost', N'版权所有');
insert into blog_config (site_name, site_title, subtitle, site_url, site_domain, site_keyword, site_email, site_copyright) values (N'我的网站', N'我的网站', N'', N'http://127.0.0.1:8080/', N'127.0.0.1', N'新闻,图片', N'admin@localhost', N'版权所有');
GO

-- Channels: 1 articles, 2 photo albums
insert into T_Channel (orders, ChannelName, Caption, ChannelDir, ChannelType) values (1, N'文章', N'文章频道', N'Article', 1);
insert into T_Channel (orders, ChannelName, Caption, ChannelDir, ChannelType) values (2, N'图片', N'图片频道', N'Photo', 2);
GO

-- One column of each channel
insert into t_class (ClassID, ChannelID, ClassName, ClassType, ParentID, ParentPath, Depth, RootID, Child, PrevID, NextID, OrderID, ClassDir, MaxPerPage, listpagetemplate, contentpagetemplate, contentpageformat) values (1, 1, N'新闻', 1, 0, N'0', 0, 1, 0, 0, 2, 0, N'news', 20, N'sites/{SiteDir}/templates/list.html', N'sites/{SiteDir}/templates/content.html', N'{ID}');
insert into t_class (ClassID, ChannelID, ClassName, ClassType, ParentID, ParentPath, Depth, RootID, Child, PrevID, NextID, OrderID, ClassDir, MaxPerPage, listpagetemplate, contentpagetemplate, contentpageformat) values (2, 2, N'相册', 1, 0, N'0', 0, 2, 0, 1, 0, 0, N'photo', 20, N'sites/{SiteDir}/templates/list.html', N'sites/{SiteDir}/templates/content.html', N'{ID}');
GO

-- Role menu of manager/left.aspx (Url relative to manager/)
insert into blog_PermissionCategories (Description, OrderID) values (N'文章管理', 1);
insert into blog_PermissionCategories (Description, OrderID) values (N'栏目频道', 2);
insert into blog_PermissionCategories (Description, OrderID) values (N'专题管理', 3);
insert into blog_PermissionCategories (Description, OrderID) values (N'图片幻灯', 4);
insert into blog_PermissionCategories (Description, OrderID) values (N'广告管理', 5);
insert into blog_PermissionCategories (Description, OrderID) values (N'模板发布', 6);
insert into blog_PermissionCategories (Description, OrderID) values (N'网站管理', 7);
insert into blog_PermissionCategories (Description, OrderID) values (N'用户权限', 8);
insert into blog_PermissionCategories (Description, OrderID) values (N'系统信息', 9);
insert into blog_PermissionCategories (Description, OrderID) values (N'个人设置', 10);
GO

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加文章', 1, N'../Admin/Airticle_Add.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'文章列表', 1, N'../Admin/Article_list.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加图文文章', 1, N'Airticle_Add.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'文章审核', 1, N'../Article_List.aspx', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'搜索关键字', 1, N'../keyword.aspx', 5);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加频道', 2, N'../Admin/Channel_Add.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'频道列表', 2, N'../Admin/Channel_List.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'文章栏目', 2, N'../Admin/class_list.aspx?ChannelID=1', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'相册栏目', 2, N'../Admin/class_list.aspx?ChannelID=2', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'栏目管理', 2, N'class_list.aspx?ChannelID=1', 5);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加栏目', 2, N'class_add.aspx?ChannelID=1&ParentID=0', 6);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加专题', 3, N'../Admin/Special_Add.aspx?action=add', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'专题列表', 3, N'../Admin/SpecialList.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'快速添加专题', 3, N'Special_Add.aspx?action=add', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'专题管理', 3, N'../SpecialList.aspx', 4);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加相册', 4, N'../photoAlbums_add.aspx?action=add', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'相册列表', 4, N'../photo_list.aspx?ChannelID=2', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'发布图片', 4, N'../Admin/Photo/PhotoAlbums_Add.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'批量上传', 4, N'photo/photo_batadd.aspx', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'图片预览', 4, N'photoPreview.aspx', 5);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加幻灯', 4, N'm_slide_add.aspx', 6);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'幻灯列表', 4, N'm_slide_t.aspx', 7);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'广告位', 5, N'../Admin/AdPlace.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'广告位管理', 5, N'../AdPlace.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加广告', 5, N'../Admin/AdList_Add.aspx?action=add', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'快速添加广告', 5, N'AdList_Add.aspx?action=add', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'广告列表', 5, N'../Admin/Adlist.aspx', 5);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'模板文件', 6, N'../Admin/template_list.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'模板编辑', 6, N'template_add.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'标签管理', 6, N'Label_list.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'栏目标签', 6, N'Label2_list.aspx', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'文章标签', 6, N'../sample/sample.aspx', 5);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'生成首页', 6, N'../Admin/BuildIndex.aspx', 6);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'首页生成', 6, N'BuildIndex.aspx', 7);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'生成列表页', 6, N'../Admin/BuildListHtml.aspx', 8);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'生成内容页', 6, N'../Admin/BuildContentHtml.aspx', 9);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'网站设置', 7, N'../Admin/website.aspx?siteid=1', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'网站信息', 7, N'website.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'发布公告', 7, N'placard.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'公告列表', 7, N'placard_list.aspx', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'友情链接', 7, N'friendlink.aspx', 5);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加投票', 7, N'vote_add.aspx', 6);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'投票列表', 7, N'vote_list.aspx', 7);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'添加管理员', 8, N'Add.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'管理员列表', 8, N'UserAdmin.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'角色管理', 8, N'RoleAdmin.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'角色权限', 8, N'ModifyRole.aspx', 4);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'系统信息', 9, N'../Admin/Admin_Help.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'版权信息', 9, N'CopyRight.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'执行SQL', 9, N'../WebForm1.aspx', 3);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'文件列表', 9, N'FolderFileList.aspx', 4);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'选择图片', 9, N'SelectPic.aspx', 5);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'信息发布', 9, N'm_post_t.aspx', 6);

insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'设置密码', 10, N'SetPass.aspx', 1);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'修改密码', 10, N'userPass.aspx', 2);
insert into blog_Permissions (Description, CategoryID, Url, OrderID) values (N'退出登录', 10, N'manager_logout.aspx', 3);
GO

-- Role 1 has every menu entry, role 2 all but users and system, role 3 articles and specials
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 1);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 2);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 3);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 4);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 5);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 6);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 7);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 8);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 9);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 10);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 11);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 12);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 13);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 14);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 15);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 16);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 17);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 18);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 19);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 20);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 21);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 22);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 23);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 24);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 25);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 26);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 27);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 28);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 29);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 30);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 31);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 32);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 33);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 34);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 35);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 36);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 37);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 38);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 39);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 40);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 41);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 42);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 43);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 44);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 45);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 46);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 47);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 48);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 49);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 50);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 51);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 52);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 53);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 54);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 55);
insert into blog_RolePermissions (RoleID, PermissionID) values (1, 56);

insert into blog_RolePermissions (RoleID, PermissionID) values (2, 1);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 2);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 3);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 4);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 5);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 6);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 7);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 8);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 9);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 10);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 11);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 12);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 13);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 14);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 15);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 16);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 17);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 18);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 19);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 20);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 21);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 22);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 23);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 24);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 25);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 26);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 27);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 28);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 29);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 30);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 31);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 32);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 33);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 34);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 35);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 36);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 37);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 38);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 39);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 40);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 41);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 42);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 43);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 54);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 55);
insert into blog_RolePermissions (RoleID, PermissionID) values (2, 56);

insert into blog_RolePermissions (RoleID, PermissionID) values (3, 1);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 2);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 3);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 4);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 5);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 12);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 13);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 14);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 15);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 54);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 55);
insert into blog_RolePermissions (RoleID, PermissionID) values (3, 56);
GO

-- Paging for sCommon.GetListPage(IndexField, AllFields, TablesAndWhere, OrderFields, ...).
-- TablesAndWhere is a table name with or without "where ..." (the condition may hold an
-- unparenthesised "or"); OrderFields holds "order by ...". Both counts are set, never NULL.
create procedure P_page
    @IndexField nvarchar(255),
    @AllFields nvarchar(1000),
    @TablesAndWhere nvarchar(1000),
    @OrderFields nvarchar(255),
    @PageSize int,
    @PageIndex int,
    @RecordCount int output,
    @PageCount int output
as
begin
    set nocount on;
    declare @sql nvarchar(4000);
    if @PageIndex < 1 set @PageIndex = 1;
    set @sql = N'select @n = count(*) from ' + @TablesAndWhere;
    exec sp_executesql @sql, N'@n int output', @n = @RecordCount output;
    set @RecordCount = isnull(@RecordCount, 0);
    set @PageCount = case when @PageSize > 0 then (@RecordCount + @PageSize - 1) / @PageSize else 0 end;
    set @sql = N'select ' + @AllFields + N' from ' + @TablesAndWhere + N' ' + @OrderFields
        + N' offset ' + cast((@PageIndex - 1) * @PageSize as nvarchar(20)) + N' rows fetch next '
        + cast(@PageSize as nvarchar(20)) + N' rows only';
    exec sp_executesql @sql;
end
GO

-- Paging for sCommon.GetListPage(tblName, OrderfldName, DisfldName, OrderType, strWhere, ...).
-- strWhere is a condition without "where" (may be empty); OrderType 1 sorts descending.
-- The first result set holds the page rows; when @IsCount = 1 a second one holds the total.
create procedure GetRecordFromPage
    @tblName nvarchar(255),
    @fldName nvarchar(255),
    @OrderfldName nvarchar(255),
    @StatfldName nvarchar(255),
    @PageSize int,
    @PageIndex int,
    @IsCount bit,
    @OrderType bit,
    @strWhere nvarchar(1000)
as
begin
    set nocount on;
    declare @sql nvarchar(4000), @where nvarchar(1100);
    if @PageIndex < 1 set @PageIndex = 1;
    set @where = case when ltrim(rtrim(isnull(@strWhere, N''))) = N'' then N'' else N' where ' + @strWhere end;
    set @sql = N'select ' + @fldName + N' from ' + @tblName + @where
        + N' order by ' + @OrderfldName + case when @OrderType = 1 then N' desc' else N' asc' end
        + N' offset ' + cast((@PageIndex - 1) * @PageSize as nvarchar(20)) + N' rows fetch next '
        + cast(@PageSize as nvarchar(20)) + N' rows only';
    exec sp_executesql @sql;
    if @IsCount = 1
    begin
        set @sql = N'select count(' + isnull(nullif(ltrim(rtrim(@StatfldName)), N''), N'*') + N') as Total from ' + @tblName + @where;
        exec sp_executesql @sql;
    end
end
GO
