<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.manager_login" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>管理员登录</title>
</head>
<body>
<form id="formLogin" runat="server">
<h3>管理员登录</h3>
<p>用户名：<asp:TextBox ID="txtusername" runat="server" /></p>
<p>密　码：<asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
<p>验证码：<input type="text" name="code" maxlength="4" size="6" />
<img src="../ValidateCode.aspx" alt="验证码" title="看不清？点击换一张" onclick="this.src='../ValidateCode.aspx?'+Math.random();" /></p>
<p><asp:ImageButton ID="Button1" runat="server" AlternateText="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
