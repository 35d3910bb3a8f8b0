/*
 * Code-behind for the news site's home-page user control. It declares fields for its child
 * controls: header, slideshow, article blocks, friend links and a footer typed from the elravel
 * namespace. ASP.NET binds each field to the markup control with the same ID. Page_Load does
 * nothing, so all content comes from the child controls themselves.
 */
using System;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.Sites.news.ascx
{
    public class index : System.Web.UI.UserControl
    {
        protected head head1;
        protected flash flash1;
        protected WelvaVan.CMS.Controls.Article Article23;
        protected WelvaVan.CMS.Controls.Article Article22;
        protected WelvaVan.CMS.Controls.Article Article9;
        protected WelvaVan.CMS.Controls.Article Article8;
        protected WelvaVan.CMS.Controls.Article Article2;
        protected WelvaVan.CMS.Controls.Article Article3;
        protected WelvaVan.CMS.Controls.Article Article4;
        protected WelvaVan.CMS.Controls.Article Article1;
        protected WelvaVan.CMS.Controls.Article Article5;
        protected WelvaVan.CMS.Controls.Article Article6;
        protected WelvaVan.CMS.Controls.Article Article7;
        protected WelvaVan.CMS.Controls.FriendLink friendlink1;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
