<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager._default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>管理中心</title>
</head>
<frameset rows="60,*">
  <frame name="topFrame" src="top.aspx" scrolling="no" />
  <frameset cols="200,*">
    <frame name="leftFrame" src="left.aspx" />
    <frame name="main" src="CopyRight.aspx" />
  </frameset>
</frameset>
</html>
