<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.news.ascx.head" %>
<div id="head">
<a href="index.html">首页</a>
<form action="search.aspx" method="get"><input type="text" name="txtkeyword" /> <input type="submit" value="搜索" /></form>
</div>
