<%@ Page Language="C#" AutoEventWireup="true" Inherits="obvirio.manager.m_post_t" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>信息发布</title>
</head>
<body>
<form id="form1" runat="server">
<h3>信息发布</h3>
</form>
</body>
</html>
