<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.book" %>
<%@ Register TagPrefix="uc" TagName="head" Src="themes/garvevo/ascx/head.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>留言本</title>
</head>
<body>
<uc:head ID="head2" runat="server" />
<form id="form1" runat="server">
<h2>留言本</h2>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<div class="book"><h3><%# Eval("liuyantitle") %></h3><div><%# Eval("liuyangcontent") %></div><div><%# Eval("liuyantitme") %></div></div>
</ItemTemplate></asp:Repeater>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<h3>发表留言</h3>
<div>标题：<asp:TextBox ID="TextBox1" runat="server" /></div>
<div>内容：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></div>
<div>验证码：<asp:TextBox ID="TextBox3" runat="server" Columns="6" /> <img src="ValidateCode.aspx" alt="验证码" /></div>
<asp:Button ID="Button1" runat="server" Text="提交留言" OnClick="Button1_Click1" />
<h3>友情链接</h3>
<asp:DataList ID="dllink" runat="server" RepeatDirection="Horizontal"><ItemTemplate><a href='<%# Eval("url") %>' target="_blank"><%# Eval("title") %></a></ItemTemplate></asp:DataList>
</form>
</body>
</html>
