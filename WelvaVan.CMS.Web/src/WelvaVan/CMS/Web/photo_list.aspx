<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.photo_list" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>相册列表</title>
</head>
<body>
<form id="Form2" runat="server">
<h3>相册列表</h3>
<p><a href="photoAlbums_add.aspx?action=add">添加相册</a></p>
<asp:DataList ID="DataList1" runat="server" DataKeyField="id" OnItemCreated="DataList1_ItemCreated" OnDeleteCommand="DataList1_DeleteCommand">
  <ItemTemplate>
    <img src='<%# Eval("filepath") %><%# Eval("fname") %>' alt="" width="120" /><br />
    <%# Eval("title") %><br />
    <a href='photo_add.aspx?albumsid=<%# Eval("id") %>&amp;title=<%# Server.UrlEncode(Convert.ToString(Eval("title"))) %>'>添加照片</a>
    <a href='photoAlbums_add.aspx?action=modify&amp;albumsid=<%# Eval("id") %>'>修改</a>
    <a href='photolist.aspx?albumsid=<%# Eval("id") %>' target="_blank">浏览</a>
    <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete" Text="删除" />
  </ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
