<%@ Control Language="C#" AutoEventWireup="true" Inherits="evlatra.vote" %>
<script type="text/javascript">
function openwin() { window.open('voteview.aspx', 'voteview', 'width=640,height=480,scrollbars=yes'); return false; }
</script>
<div class="vote">
<h3><asp:Label ID="Labtitle" runat="server" /></h3>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="投票" OnClick="ImageButton1_Click" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="查看结果" />
</div>
