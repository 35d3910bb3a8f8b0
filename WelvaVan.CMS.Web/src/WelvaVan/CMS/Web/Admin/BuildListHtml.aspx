<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.BuildListHtml" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>生成栏目页</title>
</head>
<body>
<form id="form2" runat="server">
<asp:Panel ID="Panel1" runat="server">
<p>选择栏目：</p>
<asp:ListBox ID="lbClassID" runat="server" Rows="15" />
<p>
<asp:Button ID="btSel" runat="server" Text="生成所选栏目" OnClick="btSel_Click" />
<asp:Button ID="btAll" runat="server" Text="生成所有栏目" OnClick="btAll_Click" />
</p>
<asp:Label ID="labinfo" runat="server" />
</asp:Panel>
</form>
</body>
</html>
