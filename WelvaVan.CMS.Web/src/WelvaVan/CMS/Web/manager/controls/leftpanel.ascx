<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.controls.leftpanel" %>
<asp:DataList ID="DataList1" runat="server" OnItemDataBound="DataList1_ItemDataBound">
  <ItemTemplate>
    <b><%# Eval("Description") %></b>
    <asp:DataList ID="DataList2" runat="server">
      <ItemTemplate><a href='<%# Eval("Url") %>' target="main"><%# Eval("Description") %></a></ItemTemplate>
    </asp:DataList>
  </ItemTemplate>
</asp:DataList>
