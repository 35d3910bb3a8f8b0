<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.PhotoAlbums" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="foot.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<form id="form1" runat="server">
<h2>相册 <%# classname %></h2>
<div class="columns"><FLYCMS:Column ID="column1" runat="server" ClassID='<%# classid %>' DisplayItemCount="20"><ItemTemplate><a href='<%# basepath %>/PhotoAlbums.aspx?classid=<%# Eval("classid") %>'><%# Eval("classname") %></a> </ItemTemplate></FLYCMS:Column></div>
<asp:DataList ID="dl1" runat="server" RepeatColumns="4"><ItemTemplate><a href='<%# basepath %>/photolist.aspx?albumsid=<%# Eval("id") %>'><img src='<%# basepath %>/<%# Eval("filepath") %>/<%# Eval("fname") %>' alt='<%# Eval("title") %>' /><br /><%# Eval("title") %></a> <a href='<%# basepath %>/ShowPhoto.aspx?id=<%# Eval("id") %>'>幻灯</a></ItemTemplate></asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<div class="side">
<h3>最新文章</h3>
<FLYCMS:Article ID="Article1" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
<h3>推荐文章</h3>
<FLYCMS:Article ID="Article2" runat="server" DisplayItemCount="10" Commend="1" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:Article>
</div>
</form>
<uc:foot ID="foot1" runat="server" />
