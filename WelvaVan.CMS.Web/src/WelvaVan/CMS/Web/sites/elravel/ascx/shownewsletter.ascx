<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.ShowNewsletter" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="foot" Src="foot.ascx" %>
<uc:head ID="head1" runat="server" />
<h2>快讯</h2>
<div class="newsletter"><%= Server.HtmlEncode(title) %></div>
<a href="<%= basepath %>/NewsletterList.aspx">返回快讯列表</a>
<uc:foot ID="foot1" runat="server" />
