<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="WelvaVan.CMS.Web.manager.Airticle_Add" %>
<html>
<head><title>添加文章</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" Columns="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="标题不能为空" />
<asp:DropDownList ID="ddlforecolor" runat="server">
<asp:ListItem Value="">标题颜色</asp:ListItem><asp:ListItem Value="#000000">黑色</asp:ListItem><asp:ListItem Value="#FF0000">红色</asp:ListItem><asp:ListItem Value="#0000FF">蓝色</asp:ListItem><asp:ListItem Value="#008000">绿色</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>属性</td><td><asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbTop" runat="server" Text="置顶" /> <asp:CheckBox ID="cbHead" runat="server" Text="头条" /> <asp:CheckBox ID="cbCommend" runat="server" Text="推荐" /></td></tr>
<tr><td>栏目</td><td><asp:DropDownList ID="ddlClassID" runat="server" /></td></tr>
<tr><td>专题</td><td><asp:DropDownList ID="ddlSpecial" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Text="图片" /></td><td><input type="file" name="file1" />
<asp:Button ID="btUpoad" runat="server" Text="上传" CausesValidation="false" OnClick="btUpoad_Click" />
<asp:Button ID="btDel" runat="server" Text="删除" CausesValidation="false" OnClick="btDel_Click" />
<asp:Label ID="labmsg" runat="server" /> <asp:Label ID="Label15" runat="server" /><br /><asp:Image ID="Image1" runat="server" /><br />
<asp:TextBox ID="LogoUrl" runat="server" /> <asp:TextBox ID="LogoPicName" runat="server" /></td></tr>
<tr><td>作者</td><td><asp:TextBox ID="txtAuthor" runat="server" /></td></tr>
<tr><td>来源</td><td><asp:TextBox ID="txtSource" runat="server" /></td></tr>
<tr><td>链接</td><td><asp:TextBox ID="txtLink" runat="server" /></td></tr>
<tr><td>关键字</td><td><asp:TextBox ID="txtKeyWord" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:TextBox ID="content5" runat="server" TextMode="MultiLine" Rows="15" Columns="80" /></td></tr>
<tr><td>发布</td><td><asp:RadioButton ID="rbHtml" runat="server" GroupName="html" Text="静态页" /> <asp:RadioButton ID="rbAspx" runat="server" GroupName="html" Text="动态页" Checked="true" />
<asp:CheckBox ID="cbCheck" runat="server" Text="审核" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="发表文章" OnClick="Button1_Click" /> <asp:Label ID="labinfo" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
