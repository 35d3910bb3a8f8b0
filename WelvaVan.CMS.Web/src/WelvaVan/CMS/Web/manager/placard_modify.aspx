<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.placard_modify" %>
<html>
<head><title>修改公告</title></head>
<body>
<form id="Form2" runat="server">
<a href="placard_list.aspx">公告列表</a>
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></td></tr>
<tr><td></td><td><asp:Button ID="btCommit" runat="server" Text="提交" OnClick="btCommit_Click" /> <asp:Label ID="labMsg" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
