<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.PhotoList" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="foot.ascx" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<uc:head ID="head1" runat="server" />
<form id="form1" runat="server">
<h2><%# title %></h2>
<asp:DataList ID="dl1" runat="server"><ItemTemplate><img src='<%# basepath %>/<%# Eval("filepath") %>/<%# Eval("fname") %>' alt='<%# Eval("title") %>' /><h3><%# Eval("title") %></h3><div><%# Eval("content") %></div></ItemTemplate></asp:DataList>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
<uc:foot ID="foot1" runat="server" />
