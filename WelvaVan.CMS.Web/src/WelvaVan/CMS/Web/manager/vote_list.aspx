<%@ Page Language="C#" AutoEventWireup="true" Inherits="evlatra.manager.vote_list" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>投票列表</title>
</head>
<body>
<form id="form1" runat="server">
<h3>投票列表 <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="vote_add.aspx" Text="添加投票" /></h3>
<asp:DataList ID="DataList1" runat="server" DataKeyField="id" OnDeleteCommand="DataList1_DeleteCommand" OnItemCommand="DataList1_ItemCommand" OnItemDataBound="DataList1_ItemDataBound">
  <ItemTemplate>
    <%# Eval("id") %> <b><%# Eval("votetitle") %></b> 选项：<%# Eval("vote") %> 票数：<%# Eval("votenum") %>
    <a href='vote_add.aspx?action=modify&amp;id=<%# Eval("id") %>'>修改</a>
    <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete" Text="删除" />
  </ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
