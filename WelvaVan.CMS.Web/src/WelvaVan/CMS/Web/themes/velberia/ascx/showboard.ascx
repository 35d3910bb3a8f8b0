<%@ Control Language="C#" %>
<div class="board">
<h2>公告</h2>
<a href="index.html">返回首页</a>
</div>
