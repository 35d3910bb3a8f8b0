<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.ShowBoard" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>公告</title>
</head>
<body>
<asp:PlaceHolder ID="phtemplate" runat="server" />
</body>
</html>
