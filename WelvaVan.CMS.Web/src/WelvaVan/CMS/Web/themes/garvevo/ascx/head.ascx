<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.themes.garvevo.ascx.head" %>
<div id="head">
<a href="<%= basepath %>/index.html">首页</a> |
<a href="<%= basepath %>/book.aspx">留言本</a>
</div>
