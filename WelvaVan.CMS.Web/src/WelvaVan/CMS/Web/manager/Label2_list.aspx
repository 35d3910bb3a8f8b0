<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.Label2_list" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>栏目标签</title>
</head>
<body>
<form id="form1" runat="server">
<h3>栏目标签</h3>
<p>模板：<asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged">
  <asp:ListItem>首页模版</asp:ListItem>
  <asp:ListItem>栏目页面</asp:ListItem>
  <asp:ListItem>内容页面</asp:ListItem>
</asp:DropDownList>
类型：<asp:DropDownList ID="ddlType" runat="server" />
<asp:DropDownList ID="ddlAction" runat="server">
  <asp:ListItem Value="list">列表</asp:ListItem>
</asp:DropDownList>
条数：<asp:DropDownList ID="ddlCount" runat="server">
  <asp:ListItem>4</asp:ListItem>
  <asp:ListItem>6</asp:ListItem>
  <asp:ListItem>8</asp:ListItem>
  <asp:ListItem>10</asp:ListItem>
  <asp:ListItem>20</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="btBuild" runat="server" Text="生成标签" OnClick="btBuild_Click" /> <asp:Button ID="btpreview" runat="server" Text="预览" /></p>
<p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="8" Columns="100" /></p>
<asp:Literal ID="litShow" runat="server" />
<h4>预览</h4>
<FLYCMS:Column ID="column12" runat="server"><ItemTemplate><a href='../list.aspx?classid=<%# Eval("classid") %>' target="_blank"><%# Eval("classname") %></a><br /></ItemTemplate></FLYCMS:Column>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
<asp:Label ID="labmsg" runat="server" />
</form>
</body>
</html>
