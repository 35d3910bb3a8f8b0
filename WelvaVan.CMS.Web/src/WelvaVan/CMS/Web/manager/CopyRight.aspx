<%@ Page Language="C#" AutoEventWireup="true" Inherits="manager.CopyRight" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>欢迎</title>
</head>
<body>
<h3>欢迎使用网站内容管理系统</h3>
<p>请从左侧菜单选择要管理的内容。</p>
</body>
</html>
