<%@ Page Language="C#" AutoEventWireup="true" Inherits="m_UserAdmin.UserAdmin" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>管理员列表</title>
</head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="Label1" runat="server" Text="管理员列表" /></h3>
<p><a href="Add.aspx">添加管理员</a> | 用户名：<asp:TextBox ID="TextBox1" runat="server" />
<asp:ImageButton ID="BtnSearch" runat="server" AlternateText="搜索" CausesValidation="false" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" Visible="false" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" BorderWidth="1px" CellPadding="3" CellSpacing="0">
  <Columns>
    <asp:BoundColumn DataField="username" HeaderText="用户名" />
    <asp:BoundColumn DataField="depart" HeaderText="部门" />
    <asp:BoundColumn DataField="roleid" HeaderText="角色" />
    <asp:TemplateColumn HeaderText="操作">
      <ItemTemplate>
        <asp:ImageButton ID="BtnEdit" runat="server" CommandName="BtnEdit" AlternateText="修改" CausesValidation="false" />
        <asp:ImageButton ID="BtnDel" runat="server" CommandName="BtnDel" AlternateText="删除" CausesValidation="false" />
      </ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="id" HeaderText="编号" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
