<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.Channel_Add" %>
<html>
<head><title>添加频道</title></head>
<body>
<form id="form2" runat="server">
<a href="Channel_List.aspx">频道列表</a>
<table>
<tr><td>频道名称</td><td><asp:TextBox ID="txtChannelName" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtChannelName" ErrorMessage="频道名称不能为空" /></td></tr>
<tr><td>频道目录</td><td><asp:TextBox ID="txtChannelDir" runat="server" /></td></tr>
<tr><td>绑定域名</td><td><asp:CheckBox ID="ckBindDomain" runat="server" Text="绑定" /> 域名 <asp:TextBox ID="txtDomainName" runat="server" /> 路径 <asp:TextBox ID="txtDomainPath" runat="server" /></td></tr>
<tr><td>列表页文件名</td><td><asp:TextBox ID="txtListPageNames" runat="server" /></td></tr>
<tr><td>内容页文件名</td><td><asp:TextBox ID="txtContentPageNames" runat="server" /></td></tr>
<tr><td>专题页文件名</td><td><asp:TextBox ID="txtSpecialPageNames" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加频道" OnClick="Button1_Click" /> <asp:Label ID="labinfo" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
