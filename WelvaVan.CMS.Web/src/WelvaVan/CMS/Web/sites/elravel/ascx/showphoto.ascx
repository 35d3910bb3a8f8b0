<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.ShowPhoto" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="foot.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<form id="form1" runat="server">
<asp:DataList ID="dl1" runat="server"><ItemTemplate><img src='<%# basepath %>/<%# Eval("filepath") %>/<%# Eval("fname") %>' alt='<%# Eval("title") %>' /><h3><%# Eval("title") %></h3><div><%# Eval("content") %></div></ItemTemplate></asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
<h3>相关文章</h3>
<FLYCMS:RelationArticle ID="Article25" runat="server" DisplayItemCount="10" Orders="new"><ItemTemplate><a href='<%# basepath %>/showarticle.aspx?id=<%# Eval("id") %>'><%# Eval("title") %></a><br /></ItemTemplate></FLYCMS:RelationArticle>
</form>
<uc:foot ID="foot1" runat="server" />
