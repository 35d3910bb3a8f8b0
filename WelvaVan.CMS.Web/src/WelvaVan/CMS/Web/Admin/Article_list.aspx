<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.Article_List" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>文章列表</title></head>
<body>
<form id="form1" runat="server">
<a href="Airticle_Add.aspx">添加文章</a>
<asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbIsTop" runat="server" Text="置顶" /> <asp:CheckBox ID="cbHead" runat="server" Text="头条" /> <asp:CheckBox ID="cbCommend" runat="server" Text="推荐" />
标题 <asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Label ID="lblMSG" runat="server" />
<table>
<asp:Repeater ID="Repeater_Article" runat="server" OnItemCommand="Repeater_Article_ItemCommand" OnItemDataBound="Repeater_Article_ItemDataBound" OnItemCreated="Repeater_Article_ItemCreated">
<HeaderTemplate><tr><th>选择</th><th>ID</th><th>标题</th><th>栏目</th><th>审核</th><th>静态页</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr>
<td><asp:CheckBox ID="WillBeDeleted" runat="server" /><asp:HiddenField ID="hfid" runat="server" Value='<%# Eval("id") %>' /></td>
<td><%# Eval("id") %></td>
<td><a href='../manager/article_modify.aspx?ID=<%# Eval("id") %>'><%# Eval("title") %></a></td>
<td><%# Eval("classname") %></td>
<td><%# Eval("ischeck").ToString() == "1" ? "已审核" : "未审核" %></td>
<td><%# Eval("filename") %></td>
<td><asp:LinkButton ID="lkDel" runat="server" CommandName="Delete">删除</asp:LinkButton> <asp:LinkButton ID="lkBuild" runat="server" CommandName="build">生成</asp:LinkButton> <asp:LinkButton ID="lkUp" runat="server" CommandName="up">上移</asp:LinkButton> <asp:LinkButton ID="lkDown" runat="server" CommandName="down">下移</asp:LinkButton></td>
</tr></ItemTemplate>
</asp:Repeater>
</table>
<asp:DropDownList ID="ddloperation" runat="server">
<asp:ListItem Value="0">请选择操作</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem><asp:ListItem Value="2">审核</asp:ListItem><asp:ListItem Value="3">取消审核</asp:ListItem><asp:ListItem Value="4">生成静态页</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
