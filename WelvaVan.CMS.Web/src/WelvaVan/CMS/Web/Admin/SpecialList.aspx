<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.SpecialList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>专题列表</title></head>
<body>
<form id="form1" runat="server">
<a href="Special_Add.aspx?action=add">添加专题</a>
专题名称 <asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Label ID="lblMSG" runat="server" />
<table>
<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand" OnItemCreated="DataList1_ItemCreated">
<HeaderTemplate><tr><th>选择</th><th>ID</th><th>专题名称</th><th>目录</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr>
<td><asp:CheckBox ID="WillBeDeleted" runat="server" /><asp:HiddenField ID="hfid" runat="server" Value='<%# Eval("SpecialID") %>' /></td>
<td><%# Eval("SpecialID") %></td>
<td><a href='Special_Add.aspx?action=modify&amp;id=<%# Eval("SpecialID") %>'><%# Eval("SpecialName") %></a></td>
<td><%# Eval("SpecialDir") %></td>
<td><asp:LinkButton ID="lkDel" runat="server" CommandName="Delete">删除</asp:LinkButton> <asp:LinkButton ID="lkUp" runat="server" CommandName="up">上移</asp:LinkButton> <asp:LinkButton ID="lkDown" runat="server" CommandName="down">下移</asp:LinkButton></td>
</tr></ItemTemplate>
</asp:Repeater>
</table>
<asp:DropDownList ID="ddloperation" runat="server"><asp:ListItem Value="0">请选择操作</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem></asp:DropDownList>
<asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
