<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.AdList_Add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>广告</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>广告</h3>
<p>广告位：<asp:DropDownList ID="ddlAdPlace" runat="server" />
类型：<asp:DropDownList ID="ddlType" runat="server">
  <asp:ListItem Value="0">固定</asp:ListItem>
  <asp:ListItem Value="1">漂浮</asp:ListItem>
  <asp:ListItem Value="2">弹出</asp:ListItem>
</asp:DropDownList></p>
<p><asp:RadioButton ID="rbpic" runat="server" GroupName="adkind" Text="图片" Checked="true" />
<asp:RadioButton ID="rbflash" runat="server" GroupName="adkind" Text="Flash" /></p>
<p>标题：<asp:TextBox ID="txtTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" /></p>
<p>链接：<asp:TextBox ID="txturl" runat="server" /></p>
<p><asp:Label ID="Label1" runat="server" Text="图片：" /><asp:Image ID="Image1" runat="server" /><br />
<input type="file" name="file1" /> <asp:Button ID="btUpoad" runat="server" Text="上传" CausesValidation="false" OnClick="btUpoad_Click" />
<asp:Button ID="btDel" runat="server" Text="删除图片" CausesValidation="false" OnClick="btDel_Click" />
<asp:Label ID="labmsg" runat="server" /></p>
<p>上传目录：<asp:TextBox ID="LogoUrl" runat="server" /> 文件名：<asp:TextBox ID="LogoPicName" runat="server" /></p>
<p>宽：<asp:TextBox ID="txtWidth" runat="server" /> 高：<asp:TextBox ID="txtHeight" runat="server" /></p>
<p><asp:CheckBox ID="cbCheck" runat="server" Text="审核" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <a href="Adlist.aspx">广告列表</a>
<asp:Label ID="labinfo" runat="server" /></p>
</form>
</body>
</html>
