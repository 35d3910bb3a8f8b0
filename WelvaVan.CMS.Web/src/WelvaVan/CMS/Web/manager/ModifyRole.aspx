<%@ Page Language="C#" AutoEventWireup="true" Inherits="JallaLio.EngineerSystem.CustomerManager.Manager.ModifyRole" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>修改角色</title>
</head>
<body>
<form id="Form1" runat="server">
<h3>修改角色 <asp:Label ID="RoleLabel" runat="server" /></h3>
<p>新名称：<asp:TextBox ID="TxtNewname" runat="server" /> <asp:Button ID="Button1" runat="server" Text="改名" />
<asp:Button ID="RemoveRoleButton" runat="server" Text="删除角色" /></p>
<asp:DataList ID="dlRight" runat="server" DataKeyField="PermissionID" RepeatColumns="5"><ItemTemplate><asp:CheckBox ID="cbRight" runat="server" Text='<%# Eval("Description") %>' /></ItemTemplate></asp:DataList>
<p><asp:Label ID="labmsg" runat="server" /></p>
<p><asp:Button ID="btSave" runat="server" Text="保存" />
<input id="Button2" runat="server" type="button" value="返回" onclick="location.href='RoleAdmin.aspx';" /></p>
</form>
</body>
</html>
