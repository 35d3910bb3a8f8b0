<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin.Admin_Help" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>系统信息</title>
</head>
<body>
<h3>服务器组件支持情况</h3>
<table>
<tr><td>数据库组件（ADODB.RecordSet）</td><td><%# AcessOp() %></td></tr>
<tr><td>文件系统组件（Scripting.FileSystemObject）</td><td><%# FsoOp() %></td></tr>
<tr><td>邮件组件（CDONTS.NewMail）</td><td><%# CDONTSEmailOP() %></td></tr>
</table>
</body>
</html>
