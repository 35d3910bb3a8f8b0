<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.photo_add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>添加照片</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>添加照片</h3>
<p>标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
<p>说明：<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></p>
<p>照片：<input type="file" name="file1" /> <asp:Button ID="btUpload" runat="server" Text="上传" OnClick="btUpload_Click" />
<asp:Label ID="labFile" runat="server" /></p>
<asp:DataList ID="dlPhotoList" runat="server">
  <ItemTemplate><img src='<%# basepath %>/<%# Eval("url") %>s_<%# Eval("pic_name") %>' alt="" /><br /><%# Eval("title") %></ItemTemplate>
</asp:DataList>
<p><asp:Button ID="btOK" runat="server" Text="保存到相册" OnClick="Button1_Click" /> <a href="photo_list.aspx?ChannelID=2">相册列表</a>
<asp:Label ID="labmsg" runat="server" /></p>
<h4>相册中的照片</h4>
<asp:DataList ID="dl1" runat="server" DataKeyField="id" OnItemCreated="dl1_ItemCreated" OnDeleteCommand="dl1_DeleteCommand">
  <ItemTemplate><img src='<%# basepath %>/<%# Eval("filepath") %>s_<%# Eval("fname") %>' alt="" /><br /><%# Eval("title") %>
  <asp:LinkButton ID="lkDel" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
