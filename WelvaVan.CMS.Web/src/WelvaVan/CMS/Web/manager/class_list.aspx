<%@ Page Language="C#" AutoEventWireup="true" Inherits="obvirio.manager.class_list" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>栏目列表</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="labclass" runat="server" /> <asp:HyperLink ID="HyperLink2" runat="server" />
<asp:DataList ID="DataList1" runat="server" DataKeyField="ClassID" OnItemDataBound="DataList1_ItemDataBound" OnItemCommand="DataList1_ItemCommand">
<HeaderTemplate>ID | 栏目名称 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="ClassID" runat="server" /> | <asp:Label ID="ClassName" runat="server" /> |
<a href='class_add.aspx?ChannelID=<%# Request.QueryString["ChannelID"] %>&amp;ParentID=<%# Eval("ClassID") %>'>添加子栏目</a>
<a href='class_modify.aspx?ChannelID=<%# Request.QueryString["ChannelID"] %>&amp;ParentID=<%# Eval("parentid") %>&amp;ClassID=<%# Eval("ClassID") %>&amp;ClassName=<%# Server.UrlEncode(Eval("ClassName").ToString().Replace("　", "").Replace("|--", "")) %>&amp;classdir=<%# Server.UrlEncode(Eval("classdir").ToString()) %>&amp;linkurl=<%# Server.UrlEncode(Eval("linkurl").ToString()) %>'>修改</a>
<asp:LinkButton ID="Link_delete" runat="server" CommandName="delete">删除</asp:LinkButton>
<asp:LinkButton ID="Link_build" runat="server" CommandName="build">生成列表页</asp:LinkButton>
</ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
