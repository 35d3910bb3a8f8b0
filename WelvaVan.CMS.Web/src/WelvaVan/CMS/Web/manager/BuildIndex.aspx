<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.BuildIndex" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>生成首页</title>
</head>
<body>
<form id="form1" runat="server">
<p>由 sites 模板目录中的 index.html 生成网站首页 index.html。</p>
<asp:Button ID="Button1" runat="server" Text="生成首页" OnClick="Button1_Click" />
</form>
</body>
</html>
