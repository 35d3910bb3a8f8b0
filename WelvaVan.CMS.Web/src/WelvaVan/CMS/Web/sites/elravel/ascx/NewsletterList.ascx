<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.NewsletterList" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="foot.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<form id="form1" runat="server">
<h2>快讯 <%# classname %></h2>
<asp:DataList ID="dl1" runat="server"><ItemTemplate><a href='<%# basepath %>/ShowNewsletter.aspx?title=<%# Server.UrlEncode(Server.UrlEncode(Convert.ToString(Eval("title")))) %>'><%# Eval("title") %></a> <%# Eval("addtime", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<div class="side">
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
</form>
<uc:foot ID="foot1" runat="server" />
