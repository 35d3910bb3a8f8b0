<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.Label_list" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>标签管理</title>
</head>
<body>
<form id="form1" runat="server">
<h3>标签管理</h3>
<p>模板：<asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged">
  <asp:ListItem>首页模版</asp:ListItem>
  <asp:ListItem>栏目页面</asp:ListItem>
  <asp:ListItem>内容页面</asp:ListItem>
</asp:DropDownList></p>
<p><a href="Label2_list.aspx">栏目标签</a> | <a href="../sample/sample.aspx">文章标签</a></p>
<p><asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="取消" />
<asp:Label ID="labmsg" runat="server" /></p>
</form>
</body>
</html>
