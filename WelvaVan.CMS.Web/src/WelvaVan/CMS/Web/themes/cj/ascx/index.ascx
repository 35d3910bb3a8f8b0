<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.themes.cj.ascx.index" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="~/sites/elravel/ascx/foot.ascx" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<h3>头条</h3>
<FLYCMS:Article ID="rep1" runat="server" DisplayItemCount="1" Head="1"><ItemTemplate><h2><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a></h2></ItemTemplate></FLYCMS:Article>
<h3>最新文章</h3>
<FLYCMS:ArticleList ID="Article25" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:ArticleList>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="8" Commend="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>热门文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="8" Orders="hot"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>置顶文章</h3>
<FLYCMS:Article ID="Article3" runat="server" DisplayItemCount="8" IsTop="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>图片文章</h3>
<FLYCMS:Article ID="Article4" runat="server" DisplayItemCount="8" Flash="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<uc:foot ID="foot1" runat="server" />
