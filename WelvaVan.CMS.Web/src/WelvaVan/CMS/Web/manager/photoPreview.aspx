<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.Preview" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>图片预览</title>
</head>
<body>
<h3>图片预览</h3>
<p><a href="../photo_list.aspx?ChannelID=2">相册列表</a></p>
</body>
</html>
