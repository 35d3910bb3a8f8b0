<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.sample.WebForm1" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>文章标签</title>
</head>
<body>
<form id="form1" runat="server">
<h3>文章标签</h3>
<p>栏目：<asp:DropDownList ID="ddlClassID" runat="server" /> 专题：<asp:DropDownList ID="ddlSpecial" runat="server" />
排序：<asp:DropDownList ID="ddlOrders" runat="server">
  <asp:ListItem Value="new">最新</asp:ListItem>
  <asp:ListItem Value="hot">最热</asp:ListItem>
</asp:DropDownList>
条数：<asp:DropDownList ID="ddlCount" runat="server">
  <asp:ListItem>5</asp:ListItem>
  <asp:ListItem>10</asp:ListItem>
  <asp:ListItem>15</asp:ListItem>
  <asp:ListItem>20</asp:ListItem>
</asp:DropDownList></p>
<p><asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbIsTop" runat="server" Text="置顶" />
<asp:CheckBox ID="cbCommend" runat="server" Text="推荐" /> <asp:CheckBox ID="cbHead" runat="server" Text="头条" /></p>
<p>标题长度：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="len" Text="不限" Checked="true" />
<asp:RadioButton ID="RadioButton2" runat="server" GroupName="len" Text="限制为" /> <asp:TextBox ID="txtLen" runat="server" Columns="4" /> 字</p>
<h4>动态标签（控件）</h4>
<p><asp:Button ID="btLabel" runat="server" Text="生成标签" OnClick="btLabel_Click" /> <asp:Button ID="btpriview" runat="server" Text="预览" OnClick="btpriview_Click" /></p>
<p><asp:TextBox ID="txtContents" runat="server" TextMode="MultiLine" Rows="10" Columns="100" /></p>
<div id="preview">
<FLYCMS:Article ID="Article1" runat="server"><ItemTemplate><a title='<%# Eval("title") %>' href='../showarticle.aspx?id=<%# Eval("id") %>' target="_blank"><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
<h4>静态标签（模板）</h4>
<p><asp:Button ID="btstaticlabel" runat="server" Text="生成标签" OnClick="btstaticlabel_Click" /> <asp:Button ID="btstaticpriview" runat="server" Text="预览" OnClick="btstaticpriview_Click" /></p>
<p><asp:TextBox ID="txtContents0" runat="server" TextMode="MultiLine" Rows="8" Columns="100" /></p>
<div id="staticpreview"><asp:Literal ID="litInfo" runat="server" /></div>
</form>
</body>
</html>
