<%@ Page Language="C#" AutoEventWireup="true" Inherits="evlatra.manager.m_slide_t" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>幻灯列表</title>
</head>
<body>
<form id="form1" runat="server">
<h3>幻灯列表 <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="m_slide_add.aspx" Text="添加幻灯" /></h3>
<asp:DataList ID="DataList1" runat="server" OnDeleteCommand="DataList1_DeleteCommand" OnItemCommand="DataList1_ItemCommand" OnItemDataBound="DataList1_ItemDataBound">
  <ItemTemplate>
    <img src='../<%# Convert.ToString(Eval("picurl")).Replace("\\", "/") %>' alt="" width="182" />
    <%# Eval("orderid") %> <a href='<%# Eval("linkurl") %>' target="_blank"><%# Eval("title") %></a>
    <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete" Text="删除" />
  </ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
