<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.BuildContentHtml" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>生成内容页</title>
</head>
<body>
<form id="form2" runat="server">
<asp:Panel ID="Panel1" runat="server">
<p>选择栏目：</p>
<asp:ListBox ID="lbClassID" runat="server" Rows="15" />
<asp:RadioButtonList ID="RadioButtonList1" runat="server" />
<p>
<asp:Button ID="btbuild" runat="server" Text="生成所选栏目" OnClick="btSel_Click" />
<asp:Button ID="btArticle" runat="server" Text="生成所选栏目的列表页" OnClick="btArticle_Click" />
</p>
<p>生成此日期以后添加的文章：
<asp:DropDownList ID="ddlyear" runat="server" />年
<asp:DropDownList ID="ddlmonth" runat="server" />月
<asp:DropDownList ID="ddlday" runat="server" />日
<asp:Button ID="btbuildDate" runat="server" Text="生成内容页" OnClick="btbuildDate_Click" />
</p>
<asp:Label ID="labinfo" runat="server" />
</asp:Panel>
</form>
</body>
</html>
