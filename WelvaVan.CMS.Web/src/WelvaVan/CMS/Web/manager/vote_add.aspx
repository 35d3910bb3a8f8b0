<%@ Page Language="C#" AutoEventWireup="true" Inherits="evlatra.manager.vote_add" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>投票</title>
</head>
<body>
<form id="form1" runat="server">
<h3>投票 <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="vote_list.aspx" Text="投票列表" /></h3>
<p>投票标题：<asp:TextBox ID="txtTitle" runat="server" Columns="50" /></p>
<p>选项（用 | 分隔）：<asp:TextBox ID="txtContent" runat="server" Columns="50" /></p>
<p><asp:Button ID="btAdd" runat="server" Text="添加" OnClick="btAdd_Click" />
<asp:Button ID="btmodify" runat="server" Text="修改标题" OnClick="btmodify_Click" />
<asp:Label ID="labMsg" runat="server" /></p>
</form>
</body>
</html>
