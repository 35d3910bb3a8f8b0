<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.Add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>添加管理员</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>添加管理员</h3>
<p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" /></p>
<p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入密码" /></p>
<p>确认密码：<asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPassword1" ControlToCompare="txtPassword" ErrorMessage="两次输入的密码不一致" /></p>
<p>真实姓名：<asp:TextBox ID="txtTrueName" runat="server" /></p>
<p>部门：<asp:DropDownList ID="ddldepart" runat="server">
  <asp:ListItem Value="编辑部">编辑部</asp:ListItem>
  <asp:ListItem Value="技术部">技术部</asp:ListItem>
  <asp:ListItem Value="市场部">市场部</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddldepart" InitialValue="0" ErrorMessage="请选择部门" /></p>
<p>角色：<asp:DropDownList ID="ddlRoles" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ddlRoles" InitialValue="0" ErrorMessage="请选择角色" /></p>
<p><asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
<input id="btnCancel" runat="server" type="button" value="返回" onclick="location.href='UserAdmin.aspx';" /></p>
</form>
</body>
</html>
