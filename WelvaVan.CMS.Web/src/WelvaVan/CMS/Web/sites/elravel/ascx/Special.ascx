<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.Special" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<form id="form1" runat="server">
<h2>专题：<%# specialname %></h2>
<ul>
<asp:Repeater ID="rep11" runat="server"><ItemTemplate><li><img src='<%# basepath %>/<%# GetPic(Convert.ToString(Eval("imgfile"))) %>' alt="" /> <a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a> <%# Eval("addtime", "{0:yyyy-MM-dd}") %></li></ItemTemplate></asp:Repeater>
</ul>
<a href='<%# basepath %>/article.aspx?specialid=<%# Server.UrlEncode(specialid) %>'>分页浏览本专题文章</a>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<div class="side">
<h3>热门文章</h3>
<FLYCMS:Article ID="a1" runat="server" DisplayItemCount="10" Orders="hot"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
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
</form>
