<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.AdPlace" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>广告位管理</title>
</head>
<body>
<form id="form1" runat="server">
<h3>广告位管理</h3>
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="Admin/AdList_Add.aspx?action=add" Text="添加广告" />
名称：<asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:Label ID="lblMSG" runat="server" /></p>
<asp:DataList ID="DataList1" runat="server" DataKeyField="boardid" OnDeleteCommand="DataList1_DeleteCommand" OnItemCreated="DataList1_ItemCreated">
  <HeaderTemplate>选择 编号 名称 脚本文件 操作</HeaderTemplate>
  <ItemTemplate>
    <asp:CheckBox ID="WillBeDeleted" runat="server" /> <%# Eval("boardid") %>
    <asp:TextBox ID="txtBoardName" runat="server" Text='<%# Eval("BoardName") %>' />
    <asp:TextBox ID="txtFileName" runat="server" Text='<%# Eval("FileName") %>' />
    <asp:LinkButton ID="lkModify" runat="server" CommandName="modify" Text="修改" />
    <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete" Text="删除" />
  </ItemTemplate>
</asp:DataList>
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
