<%@ Page Language="C#" AutoEventWireup="true" Inherits="obvirio.manager.userPass" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>修改密码</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>修改密码</h3>
<p>原密码：<asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password" /></p>
<p>新密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p>确认密码：<asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /></p>
<p><asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnAdd" runat="server" Text="修改" OnClick="btnAdd_Click" />
<asp:Button ID="btnCancel" runat="server" Text="重置" OnClick="btnCancel_Click" /></p>
</form>
</body>
</html>
