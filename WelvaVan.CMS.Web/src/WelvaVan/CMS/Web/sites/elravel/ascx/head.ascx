<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.head" %>
<div id="head">
<a href="<%= basepath %>/index.html">首页</a> |
<a href="<%= basepath %>/SpecialList2.aspx">专题</a> |
<a href="<%= basepath %>/PhotoAlbums.aspx?classid=2">相册</a> |
<a href="<%= basepath %>/NewsletterList.aspx">快讯</a> |
<a href="<%= basepath %>/book.aspx">留言</a>
<form action="<%= basepath %>/search.aspx" method="get"><input type="text" name="txtkeyword" /> <input type="submit" value="搜索" /></form>
</div>
