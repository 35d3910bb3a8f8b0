<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.photoAlbums_add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>相册</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>相册</h3>
<p>相册名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
<p>栏目：<asp:DropDownList ID="ddlClassID" runat="server" /></p>
<p><asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbCommend" runat="server" Text="推荐" /></p>
<p>标签：<asp:TextBox ID="txtTagName" runat="server" /></p>
<p>封面：<input type="file" name="file1" /> <asp:Button ID="btUpload" runat="server" Text="上传" OnClick="btUpload_Click" />
<asp:Label ID="labFile" runat="server" /><br /><asp:Image ID="Image1" runat="server" /></p>
<p>作者：<asp:TextBox ID="txtAuthor" runat="server" /> 来源：<asp:TextBox ID="txtSource" runat="server" /></p>
<p><asp:Button ID="btOK" runat="server" Text="保存" OnClick="Button1_Click" /> <a href="photo_list.aspx?ChannelID=2">相册列表</a>
<asp:Label ID="labmsg" runat="server" /></p>
</form>
</body>
</html>
