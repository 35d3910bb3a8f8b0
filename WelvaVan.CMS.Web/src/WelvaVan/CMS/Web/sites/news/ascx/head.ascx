<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.news.ascx.head" %>
<div id="head">
<a href="index.aspx">首页</a>
</div>
