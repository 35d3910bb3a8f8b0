<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.SpecialList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>专题列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
专题名称 <asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Label ID="lblMSG" runat="server" />
<asp:DataList ID="DataList1" runat="server" DataKeyField="SpecialID" OnDeleteCommand="DataList1_DeleteCommand" OnItemCreated="DataList1_ItemCreated">
<HeaderTemplate>选择 | ID | 专题名称 | 目录 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:CheckBox ID="WillBeDeleted" runat="server" /> <%# Eval("SpecialID") %> |
<a href='Admin/Special_Add.aspx?action=modify&amp;id=<%# Eval("SpecialID") %>'><%# Eval("SpecialName") %></a> | <%# Eval("SpecialDir") %> |
<asp:LinkButton ID="lkDel" runat="server" CommandName="Delete">删除</asp:LinkButton>
<asp:LinkButton ID="lkUp" runat="server" CommandName="up">上移</asp:LinkButton>
<asp:LinkButton ID="lkDown" runat="server" CommandName="down">下移</asp:LinkButton>
</ItemTemplate>
</asp:DataList>
<asp:DropDownList ID="ddloperation" runat="server"><asp:ListItem Value="0">请选择操作</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem></asp:DropDownList>
<asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
