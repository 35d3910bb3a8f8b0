<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.news.ascx.index" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="~/sites/elravel/ascx/foot.ascx" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1" Orders="new"><ItemTemplate><a href='showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<uc:foot ID="foot1" runat="server" />
