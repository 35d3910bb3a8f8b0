<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.Special_Add" %>
<html>
<head><title>专题</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<a href="../Admin/SpecialList.aspx">专题列表</a>
<table>
<tr><td>专题名称</td><td><asp:TextBox ID="txtSpecialName" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSpecialName" ErrorMessage="专题名称不能为空" /></td></tr>
<tr><td>专题目录</td><td><asp:TextBox ID="txtSpecialDir" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Text="专题图片" /></td><td><input type="file" name="file1" />
<asp:Button ID="btUpoad" runat="server" Text="上传" CausesValidation="false" OnClick="btUpoad_Click" />
<asp:Button ID="btDel" runat="server" Text="删除" CausesValidation="false" OnClick="btDel_Click" />
<asp:Label ID="labmsg" runat="server" /><br /><asp:Image ID="Image1" runat="server" /><br />
<asp:TextBox ID="LogoUrl" runat="server" /> <asp:TextBox ID="LogoPicName" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <asp:Label ID="labinfo" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
