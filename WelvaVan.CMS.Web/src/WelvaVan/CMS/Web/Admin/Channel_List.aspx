<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.Channel_List" %>
<html>
<head><title>频道列表</title></head>
<body>
<a href="Channel_Add.aspx">添加频道</a>
<table>
<tr><th>ID</th><th>频道名称</th><th>目录</th><th>域名</th></tr>
<asp:Repeater ID="Repeater1" runat="server">
<ItemTemplate><tr><td><%# Eval("ChannelID") %></td><td><%# Eval("ChannelName") %></td><td><%# Eval("ChannelDir") %></td><td><%# Eval("DomainName") %></td></tr></ItemTemplate>
</asp:Repeater>
</table>
</body>
</html>
