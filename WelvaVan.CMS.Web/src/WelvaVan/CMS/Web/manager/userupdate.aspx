<%@ Page Language="C#" AutoEventWireup="true" Inherits="TorsaVan.Web.Accounts.userupdate" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>修改管理员</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>修改管理员</h3>
<p>用户名：<asp:Label ID="lblName" runat="server" /></p>
<p>部门：<asp:DropDownList ID="ddldepart" runat="server">
  <asp:ListItem Value="编辑部">编辑部</asp:ListItem>
  <asp:ListItem Value="技术部">技术部</asp:ListItem>
  <asp:ListItem Value="市场部">市场部</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ddldepart" InitialValue="0" ErrorMessage="请选择部门" /></p>
<p>角色：<asp:DropDownList ID="ddlRoles" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ddlRoles" InitialValue="0" ErrorMessage="请选择角色" /></p>
<p><asp:Label ID="RoleList" runat="server" /> <asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" /> <a href="UserAdmin.aspx">返回</a></p>
</form>
</body>
</html>
