<%@ Page Language="C#" AutoEventWireup="true" Inherits="index" %>
<%@ Register TagPrefix="uc" TagName="vote" Src="vote.ascx" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>首页</title>
</head>
<body>
<asp:PlaceHolder ID="phtemplate" runat="server" />
<form id="form1" runat="server">
<uc:vote ID="Myvote1" runat="server" />
</form>
</body>
</html>
