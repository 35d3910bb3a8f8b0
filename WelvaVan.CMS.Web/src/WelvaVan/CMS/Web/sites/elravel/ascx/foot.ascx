<%@ Control Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.Sites.elravel.ascx.foot" %>
<%@ Register Assembly="WelvaVan.CMS.WebControls" Namespace="WelvaVan.CMS.Controls" TagPrefix="FLYCMS" %>
<div id="foot">
友情链接：
<FLYCMS:FriendLinkList ID="friendlink1" runat="server"><ItemTemplate><a href='<%# Eval("url") %>' target="_blank"><%# Eval("title") %></a> </ItemTemplate></FLYCMS:FriendLinkList>
</div>
