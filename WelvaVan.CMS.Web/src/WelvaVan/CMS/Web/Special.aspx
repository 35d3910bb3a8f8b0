<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Special" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>专题</title>
</head>
<body>
<asp:PlaceHolder ID="phtemplate" runat="server" />
</body>
</html>
