<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.themes.cj.ascx.ShowArticle" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="~/sites/elravel/ascx/foot.ascx" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<div>当前位置：<asp:Literal ID="Literal1" runat="server" /></div>
<div class="columns"><FLYCMS:Column ID="column1" runat="server" ClassID='<%# classid %>' DisplayItemCount="20"><ItemTemplate><a href='<%# basepath %>/list.aspx?classid=<%# Eval("classid") %>'><%# Eval("classname") %></a> </ItemTemplate></FLYCMS:Column></div>
<asp:Repeater ID="rep1" runat="server"><ItemTemplate>
<h1><%# Eval("title") %></h1>
<div>栏目：<a href='<%# basepath %>/list.aspx?classid=<%# classid %>'><%# classname %></a> 作者：<%# Eval("author") %> 时间：<%# Eval("addtime") %></div>
<div class="content"><%# Server.HtmlDecode(Convert.ToString(Eval("content"))) %></div>
</ItemTemplate></asp:Repeater>
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<uc:foot ID="foot1" runat="server" />
