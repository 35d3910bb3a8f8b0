<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.Photo.PhotoAlbums_Add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>发布图片</title>
</head>
<body>
<form id="form2" runat="server" enctype="multipart/form-data">
<h3>发布图片</h3>
<p>标题：<asp:TextBox ID="txtTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" />
<asp:DropDownList ID="ddlforecolor" runat="server">
  <asp:ListItem Value="">默认颜色</asp:ListItem>
  <asp:ListItem Value="red">红色</asp:ListItem>
  <asp:ListItem Value="blue">蓝色</asp:ListItem>
</asp:DropDownList></p>
<p><asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbTop" runat="server" Text="置顶" />
<asp:CheckBox ID="cbHead" runat="server" Text="头条" /> <asp:CheckBox ID="cbCommend" runat="server" Text="推荐" />
<asp:CheckBox ID="cbCheck" runat="server" Text="审核" /></p>
<p>栏目：<asp:DropDownList ID="ddlClassID" runat="server" /> 专题：<asp:DropDownList ID="ddlSpecial" runat="server" /></p>
<p><asp:Label ID="Label1" runat="server" Text="图片：" /><asp:Image ID="Image1" runat="server" /><br />
<input type="file" name="file1" /> <asp:Button ID="btUpoad" runat="server" Text="上传" CausesValidation="false" OnClick="btUpoad_Click" />
<asp:Button ID="btDel" runat="server" Text="删除图片" CausesValidation="false" OnClick="btDel_Click" />
<asp:Label ID="labmsg" runat="server" /></p>
<p>上传目录：<asp:TextBox ID="LogoUrl" runat="server" /> 文件名：<asp:TextBox ID="LogoPicName" runat="server" /></p>
<p>作者：<asp:TextBox ID="txtAuthor" runat="server" /> 来源：<asp:TextBox ID="txtSource" runat="server" />
链接：<asp:TextBox ID="txtLink" runat="server" /> 关键字：<asp:TextBox ID="txtKeyWord" runat="server" /></p>
<p>说明：<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <asp:Label ID="labinfo" runat="server" /></p>
</form>
</body>
</html>
