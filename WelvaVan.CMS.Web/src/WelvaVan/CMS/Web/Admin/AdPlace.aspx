<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.AdPlace" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>广告位</title>
</head>
<body>
<form id="form1" runat="server">
<h3>广告位</h3>
<p>名称：<asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:Label ID="lblMSG" runat="server" /></p>
<table>
<tr><th>选择</th><th>编号</th><th>名称</th><th>脚本文件</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
  <ItemTemplate>
  <tr>
    <td><asp:CheckBox ID="WillBeDeleted" runat="server" /><asp:HiddenField ID="hfid" runat="server" Value='<%# Eval("boardid") %>' /></td>
    <td><%# Eval("boardid") %></td>
    <td><asp:TextBox ID="txtBoardName" runat="server" Text='<%# Eval("BoardName") %>' /></td>
    <td><asp:TextBox ID="txtFileName" runat="server" Text='<%# Eval("FileName") %>' /></td>
    <td><asp:LinkButton ID="lkModify" runat="server" CommandName="modify" Text="修改" />
    <a href='../adjs/<%# Eval("FileName") %>' target="_blank">脚本</a></td>
  </tr>
  </ItemTemplate>
</asp:Repeater>
</table>
<p><asp:DropDownList ID="ddloperation" runat="server">
  <asp:ListItem Value="0">选择操作</asp:ListItem>
  <asp:ListItem Value="1">删除</asp:ListItem>
</asp:DropDownList> <asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" /></p>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<p>添加广告位：名称 <asp:TextBox ID="txtBoardNameAdd" runat="server" /> 脚本文件 <asp:TextBox ID="txtFileNameAdd" runat="server" />
<asp:Button ID="btAdd" runat="server" Text="添加" OnClick="btAdd_Click" /></p>
</form>
</body>
</html>
