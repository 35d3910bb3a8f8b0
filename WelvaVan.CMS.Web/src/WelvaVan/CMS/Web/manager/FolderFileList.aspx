<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.FolderFileList" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>文件列表</title>
</head>
<body>
<h3>文件列表</h3>
<p><a href="../Admin/template_list.aspx">浏览模板文件夹</a></p>
</body>
</html>
