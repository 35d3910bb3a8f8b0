<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.placard_List" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>公告列表</title></head>
<body>
<form id="form1" runat="server">
<a href="placard.aspx">添加公告</a>
<asp:DataList ID="DataList1" runat="server" DataKeyField="ID" OnItemCreated="DataList1_ItemCreated" OnDeleteCommand="DataList1_DeleteCommand" OnItemDataBound="DataList1_ItemDataBound">
<ItemTemplate><a href='placard_modify.aspx?id=<%# Eval("ID") %>'><%# Server.HtmlEncode(Eval("title").ToString()) %></a> | <%# Eval("AddTime") %> | <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
