<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.ValidateCode" %>
