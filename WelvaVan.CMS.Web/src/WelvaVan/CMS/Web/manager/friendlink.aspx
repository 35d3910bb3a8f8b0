<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.friendlink" %>
<html>
<head><title>友情链接</title></head>
<body>
<form id="form1" runat="server">
<div id="Link" runat="server">
<asp:GridView ID="LinkView" runat="server" AutoGenerateColumns="false" DataKeyNames="id" OnRowCommand="LinkView_RowCommand" OnRowDeleting="LinkView_RowDeleting" OnRowCreated="LinkView_RowCreated" OnRowUpdating="LinkView_RowUpdating" OnRowEditing="LinkView_RowEditing">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="title" HeaderText="名称" />
<asp:TemplateField HeaderText="新名称"><ItemTemplate><asp:TextBox ID="LinkName" runat="server" Text='<%# Eval("title") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="地址"><ItemTemplate><asp:TextBox ID="LinkURL" runat="server" Text='<%# Eval("url") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="图标"><ItemTemplate><asp:TextBox ID="LinkLogo" runat="server" Text='<%# Eval("logo") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="排序/显示"><ItemTemplate><asp:TextBox ID="LinkOrder" runat="server" Columns="3" Text='<%# Eval("orderid") %>' />
<asp:DropDownList ID="LinkShow" runat="server" SelectedValue='<%# Eval("ispass").ToString() %>'><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateField>
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="lkUpdate" runat="server" CommandName="RowUpdating" CommandArgument='<%# Container.DataItemIndex %>'>修改</asp:LinkButton></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</div>
<table>
<tr><td><asp:Label ID="Label1" runat="server" Text="名称" /></td><td><asp:TextBox ID="LinkName" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label2" runat="server" Text="地址" /></td><td><asp:TextBox ID="LinkURL" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label3" runat="server" Text="图标" /></td><td><asp:TextBox ID="LinkLogo" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label4" runat="server" Text="排序" /></td><td><asp:TextBox ID="LinkOrder" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Button18" runat="server" Text="添加链接" OnClick="Button18_Click" /></td></tr>
</table>
</form>
</body>
</html>
