<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.top" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>管理中心</title>
</head>
<body>
<b>网站管理中心</b> |
<a href="default.aspx" target="_top">管理首页</a> |
<a href="../index.html" target="_blank">网站首页</a> |
<a href="userPass.aspx" target="main">修改密码</a> |
<a href="manager_logout.aspx" target="_top">退出</a>
</body>
</html>
