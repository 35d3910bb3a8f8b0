<%@ Page Language="C#" AutoEventWireup="true" Inherits="obvirio.manager.SetPass" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>设置密码</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>设置密码</h3>
<p>用户名：<asp:Label ID="labusername" runat="server" /></p>
<p>新密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入新密码" /></p>
<p>确认密码：<asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPassword1" ControlToCompare="txtPassword" ErrorMessage="两次输入的密码不一致" /></p>
<p><asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnUpdate" runat="server" Text="修改" OnClick="btnUpdate_Click" />
<asp:Button ID="btnCancel" runat="server" Text="重置" CausesValidation="false" OnClick="btnCancel_Click" /></p>
</form>
</body>
</html>
