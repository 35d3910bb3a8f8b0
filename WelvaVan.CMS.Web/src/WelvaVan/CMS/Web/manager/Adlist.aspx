<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.AdList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>广告列表</title>
</head>
<body>
<form id="form1" runat="server">
<h3>广告列表</h3>
<p><a href="AdList_Add.aspx?action=add">添加广告</a> 标题：<asp:TextBox ID="txtKeyWord" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Label ID="lblMSG" runat="server" /></p>
<table>
<tr><th>选择</th><th>编号</th><th>标题</th><th>广告位</th><th>Flash</th><th>图片</th><th>链接</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
  <ItemTemplate>
  <tr>
    <td><asp:CheckBox ID="WillBeDeleted" runat="server" /><asp:HiddenField ID="hfid" runat="server" Value='<%# Eval("id") %>' /></td>
    <td><%# Eval("id") %></td>
    <td><%# Eval("title") %></td>
    <td><%# Eval("boardid") %></td>
    <td><%# Eval("isFlash") %></td>
    <td><%# Eval("picurl") %></td>
    <td><%# Eval("url") %></td>
    <td><a href='AdList_Add.aspx?action=modify&amp;id=<%# Eval("id") %>'>修改</a></td>
  </tr>
  </ItemTemplate>
</asp:Repeater>
</table>
<p><asp:DropDownList ID="ddloperation" runat="server">
  <asp:ListItem Value="0">选择操作</asp:ListItem>
  <asp:ListItem Value="1">删除</asp:ListItem>
</asp:DropDownList> <asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" /></p>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
