<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.template_add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>模板编辑</title>
</head>
<body>
<form id="form1" runat="server">
<h3>模板编辑</h3>
<p>模板：<asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged">
  <asp:ListItem Value="">请选择模板</asp:ListItem>
  <asp:ListItem>首页模版</asp:ListItem>
  <asp:ListItem>头部模版</asp:ListItem>
  <asp:ListItem>栏目页面</asp:ListItem>
  <asp:ListItem>专题页面</asp:ListItem>
  <asp:ListItem>内容页面</asp:ListItem>
</asp:DropDownList>
文件：<asp:TextBox ID="txtpath" runat="server" Columns="50" /></p>
<asp:TextBox ID="TxtContent" runat="server" Visible="false" />
<p><asp:TextBox ID="content5" runat="server" TextMode="MultiLine" Rows="30" Columns="120" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="取消" />
<asp:Label ID="labmsg" runat="server" /></p>
</form>
</body>
</html>
