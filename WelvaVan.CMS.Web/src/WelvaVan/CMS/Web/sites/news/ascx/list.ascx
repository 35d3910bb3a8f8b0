<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.news.ascx.list" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="~/sites/elravel/ascx/foot.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<form id="form1" runat="server">
<div>当前位置：<asp:Literal ID="Literal1" runat="server" /></div>
<h2><%# classname %></h2>
<ul>
<asp:Repeater ID="rep1" runat="server"><ItemTemplate><li><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a> <%# Eval("addtime", "{0:yyyy-MM-dd}") %></li></ItemTemplate></asp:Repeater>
</ul>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<div class="side">
<h3>最新文章</h3>
<FLYCMS:Article ID="Article3" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article4" runat="server" DisplayItemCount="10" Commend="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
</form>
<uc:foot ID="foot1" runat="server" />
