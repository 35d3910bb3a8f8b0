<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.WebForm2" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>WebForm2</title>
</head>
<body>
</body>
</html>
