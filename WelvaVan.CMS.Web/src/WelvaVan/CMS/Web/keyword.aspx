<%@ Page Language="C#" AutoEventWireup="true" Inherits="keyword" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>关键字</title></head>
<body>
<form id="form1" runat="server">
关键字 <asp:TextBox ID="txtKewWord" runat="server" /> <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> <asp:Label ID="lblMSG" runat="server" />
<asp:DataList ID="DataList1" runat="server" OnItemCreated="DataList1_ItemCreated" OnDeleteCommand="DataList1_DeleteCommand">
<ItemTemplate><%# Eval("KeyID") %> | <%# Server.HtmlEncode(Eval("KeyWord").ToString()) %> | <asp:LinkButton ID="Link_delete" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
