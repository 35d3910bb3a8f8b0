<%@ Page Language="C#" AutoEventWireup="true" Inherits="evlatra.manager.m_slide_modify" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>首页幻灯</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>首页幻灯 <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="m_slide_t.aspx" Text="幻灯列表" /></h3>
<p>标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
<p>链接：<asp:TextBox ID="txtLinkurl" runat="server" /></p>
<p>排序：<asp:TextBox ID="txtOrderid" runat="server" Text="0" /></p>
<p>图片（jpg，1M 以内，363×157）：<input type="file" name="file1" /></p>
<p><asp:Button ID="btAdd" runat="server" Text="保存" OnClick="btAdd_Click" /> <asp:Label ID="labMsg" runat="server" /></p>
</form>
</body>
</html>
