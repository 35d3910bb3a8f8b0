<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.left" %>
<%@ Register TagPrefix="uc1" TagName="leftpanel" Src="controls/leftpanel.ascx" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>管理菜单</title>
<base target="main" />
</head>
<body>
<uc1:leftpanel ID="Leftpanel1" runat="server" />
</body>
</html>
