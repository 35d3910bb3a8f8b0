<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.WebForm1" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>执行SQL</title>
</head>
<body>
<form id="form1" runat="server">
<p>SQL：<asp:TextBox ID="TextBox1" runat="server" Columns="80" /> <asp:Button ID="Button1" runat="server" Text="执行" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
