<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Article_List" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>文章列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:DropDownList ID="ddlClassID" runat="server" />
<asp:CheckBox ID="cbFlash" runat="server" Text="幻灯" /> <asp:CheckBox ID="cbIsTop" runat="server" Text="置顶" /> <asp:CheckBox ID="cbHead" runat="server" Text="头条" /> <asp:CheckBox ID="cbCommend" runat="server" Text="推荐" />
标题 <asp:TextBox ID="txtKeyWord" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Label ID="lblMSG" runat="server" />
<asp:DataList ID="DataList1" runat="server" DataKeyField="id" OnItemCommand="DataList1_ItemCommand" OnDeleteCommand="DataList1_DeleteCommand" OnItemCreated="DataList1_ItemCreated" OnItemDataBound="DataList1_ItemDataBound">
<HeaderTemplate>选择 | ID | 标题 | 栏目 | 审核 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:CheckBox ID="WillBeDeleted" runat="server" /> <%# Eval("id") %> |
<a href='manager/article_modify.aspx?ID=<%# Eval("id") %>'><%# Eval("title") %></a> | <%# Eval("classname") %> |
<%# Eval("ischeck").ToString() == "1" ? "已审核" : "未审核" %> | <%# Eval("filename") %> |
<asp:LinkButton ID="lkDel" runat="server" CommandName="Delete">删除</asp:LinkButton>
<asp:LinkButton ID="lkBuild" runat="server" CommandName="build">生成</asp:LinkButton>
<asp:LinkButton ID="lkUp" runat="server" CommandName="up">上移</asp:LinkButton>
<asp:LinkButton ID="lkDown" runat="server" CommandName="down">下移</asp:LinkButton>
</ItemTemplate>
</asp:DataList>
<asp:DropDownList ID="ddloperation" runat="server">
<asp:ListItem Value="0">请选择操作</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem><asp:ListItem Value="2">审核</asp:ListItem><asp:ListItem Value="3">取消审核</asp:ListItem><asp:ListItem Value="4">生成静态页</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="btOK" runat="server" Text="执行" OnClick="btOK_Click" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
