<%@ Application Language="C#" Inherits="WelvaVan.CMS.Web.Global" %>
