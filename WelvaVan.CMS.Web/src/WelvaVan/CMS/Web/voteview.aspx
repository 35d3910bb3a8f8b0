<%@ Page Language="C#" AutoEventWireup="true" Inherits="evlatra.voteview" %>
<%@ Register Assembly="DundasWebChart" Namespace="Dundas.Charting.WebControl" TagPrefix="DCWC" %>
<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>投票结果</title>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<DCWC:Chart ID="Chart1" runat="server" />
</form>
</body>
</html>
