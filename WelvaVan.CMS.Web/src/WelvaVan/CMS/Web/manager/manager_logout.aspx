<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUI.manager.manager_logout" %>
