<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.search" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>搜索</title>
</head>
<body>
<asp:PlaceHolder ID="phtemplate" runat="server" />
</body>
</html>
