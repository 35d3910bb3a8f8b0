<%@ Page Language="C#" AutoEventWireup="true" Inherits="TorsaVan.Web.Accounts.Admin.RoleAdmin" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>角色管理</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>角色管理</h3>
<asp:Label ID="LoginResult" runat="server" />
<asp:DataList ID="RoleList" runat="server">
  <HeaderTemplate>编号 角色</HeaderTemplate>
  <ItemTemplate><%# Eval("RoleID") %> <a href='ModifyRole.aspx?roleid=<%# Eval("RoleID") %>'><%# Eval("Description") %></a></ItemTemplate>
</asp:DataList>
<p><asp:Label ID="Label1" runat="server" Text="新角色：" /><asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入角色名" />
<asp:ImageButton ID="BtnAdd" runat="server" AlternateText="添加角色" /></p>
</form>
</body>
</html>
