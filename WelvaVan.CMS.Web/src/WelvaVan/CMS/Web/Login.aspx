<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Login" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>用户登录</title>
</head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="txtUsername" runat="server" /></p>
<p>密　码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /></p>
<p><asp:ImageButton ID="btnLogin" runat="server" AlternateText="登录" /></p>
</form>
</body>
</html>
