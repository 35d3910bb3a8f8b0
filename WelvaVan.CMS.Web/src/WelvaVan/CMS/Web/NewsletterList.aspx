<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.NewsletterList" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>快讯列表</title>
</head>
<body>
<asp:PlaceHolder ID="phtemplate" runat="server" />
</body>
</html>
