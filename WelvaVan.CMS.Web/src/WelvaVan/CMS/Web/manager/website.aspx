<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.WebSite" %>
<html>
<head><title>网站设置</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>网站名称</td><td><asp:TextBox ID="txtSiteName" runat="server" /></td></tr>
<tr><td>网站标题</td><td><asp:TextBox ID="txtSiteTitle" runat="server" /></td></tr>
<tr><td>网站地址</td><td><asp:TextBox ID="txtSiteUrl" runat="server" /></td></tr>
<tr><td>网站域名</td><td><asp:TextBox ID="txtSiteDomain" runat="server" /></td></tr>
<tr><td>关键字</td><td><asp:TextBox ID="txtSiteKeyword" runat="server" /></td></tr>
<tr><td>版权信息</td><td><asp:TextBox ID="txtSiteCopyright" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="txtSiteEmail" runat="server" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="ckischeck" runat="server" Text="审核" /></td></tr>
<tr><td></td><td><asp:Button ID="btSave" runat="server" Text="保存" OnClick="btSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
