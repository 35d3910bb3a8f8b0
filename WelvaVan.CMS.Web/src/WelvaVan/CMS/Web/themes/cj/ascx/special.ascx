<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.themes.cj.ascx.Special" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<form id="form1" runat="server">
<h2>专题：<%# specialname %></h2>
<ul>
<asp:Repeater ID="rep11" runat="server"><ItemTemplate><li><img src='<%# basepath %>/<%# GetPic(Convert.ToString(Eval("imgfile"))) %>' alt="" /> <a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a></li></ItemTemplate></asp:Repeater>
</ul>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<h3>热门文章</h3>
<FLYCMS:Article ID="a1" runat="server" DisplayItemCount="10" Orders="hot"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>头条文章</h3>
<FLYCMS:Article ID="Article3" runat="server" DisplayItemCount="10" Head="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>置顶文章</h3>
<FLYCMS:Article ID="Article4" runat="server" DisplayItemCount="10" IsTop="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>图片文章</h3>
<FLYCMS:Article ID="Article5" runat="server" DisplayItemCount="10" Flash="1"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</form>
