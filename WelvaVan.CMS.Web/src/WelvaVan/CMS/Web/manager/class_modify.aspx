<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.class_modify" %>
<html>
<head><title>修改栏目</title></head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="class_list.aspx?ChannelID=1" Text="栏目列表" />
<table>
<tr><td>所属栏目</td><td><asp:DropDownList ID="ddlClassID" runat="server" /></td></tr>
<tr><td>栏目名称</td><td><asp:TextBox ID="txtClassName" runat="server" /></td></tr>
<tr><td>栏目目录</td><td><asp:TextBox ID="txtClassDir" runat="server" /></td></tr>
<tr><td>外部链接</td><td><asp:TextBox ID="txtLinkUrl" runat="server" /> <asp:TextBox ID="Textbox1" runat="server" Visible="false" /></td></tr>
<tr><td>栏目说明</td><td><asp:TextBox ID="txtReadme" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="history.back();return false;" /> <asp:Label ID="labmsg" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
