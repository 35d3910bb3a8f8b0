<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.Special_List" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<h2>专题列表</h2>
<asp:Repeater ID="repspecial" runat="server" OnItemDataBound="repspecial_ItemDataBound"><ItemTemplate>
<div class="special"><h3><a href='<%# basepath %>/Special.aspx?specialid=<%# Eval("specialid") %>'><%# Eval("specialname") %></a></h3>
<ul><asp:Repeater ID="reparticle" runat="server"><ItemTemplate><li><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a> <%# Eval("addtime", "{0:yyyy-MM-dd}") %></li></ItemTemplate></asp:Repeater></ul>
<a href='<%# basepath %>/article.aspx?specialid=<%# Eval("specialid") %>'>更多</a></div>
</ItemTemplate></asp:Repeater>
<div class="side">
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>头条文章</h3>
<FLYCMS:Article ID="Article3" runat="server" DisplayItemCount="10" Head="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>置顶文章</h3>
<FLYCMS:Article ID="Article4" runat="server" DisplayItemCount="10" IsTop="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>图片文章</h3>
<FLYCMS:Article ID="Article5" runat="server" DisplayItemCount="10" Flash="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
