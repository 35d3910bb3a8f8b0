<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Admin.Template_List" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>模板文件</title>
<script type="text/javascript">
// the page's tip script calls $("#id").show() and .html(); this small function does just those two
if (typeof $ == "undefined") $ = function (s) { var e = document.getElementById(s.substring(1)); return { show: function () { e.style.display = ""; }, html: function (h) { e.innerHTML = h; } }; };
</script>
</head>
<body>
<h3>模板文件</h3>
<div id="tips" style="display:none"><span id="tipsMsg"></span></div>
<p>当前位置：<%= currPath %></p>
<p>文件夹 <%= folderNum %> 个，文件 <%= fileNum %> 个</p>
<table>
<tr><th>名称</th><th>大小</th><th>修改时间</th><th>类型</th><th></th></tr>
<%= backHtml %>
<asp:Repeater ID="rptList" runat="server">
  <ItemTemplate>
  <tr class="m-row1">
    <td><%# (bool)Eval("IsFolder") ? "<a href=\"template_list.aspx?path=" + Server.UrlEncode(Convert.ToString(Eval("FullName"))) + "\">" + Server.HtmlEncode(Convert.ToString(Eval("Name"))) + "</a>" : Server.HtmlEncode(Convert.ToString(Eval("Name"))) %></td>
    <td><%# (bool)Eval("IsFolder") ? "" : Eval("Size") %></td>
    <td><%# Eval("LastWriteTime", "{0:yyyy-MM-dd HH:mm}") %></td>
    <td><%# (bool)Eval("IsFolder") ? "文件夹" : "文件" %></td>
    <td></td>
  </tr>
  </ItemTemplate>
</asp:Repeater>
</table>
<p><a href="template_list.aspx?act=logout">退出</a></p>
<%= builder %>
</body>
</html>
