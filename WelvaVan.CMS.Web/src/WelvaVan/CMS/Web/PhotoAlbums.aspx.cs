/*
 * Host page that loads the site's PhotoAlbums.ascx from the folder named by the "sitedir" app
 * setting into phtemplate on every request, and exposes SysConfig.BasePath to markup through
 * basepath.
 */
namespace WelvaVan.CMS.Web
{
    using WelvaVan.CMS.Config;
    using System;
    using System.Configuration;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class PhotoAlbums : Page
    {
        public string basepath = "";
        protected PlaceHolder phtemplate;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.basepath = SysConfig.BasePath;
            // If the "sitedir" key is missing, AppSettings returns null and ToString throws. The
            // control is loaded on postbacks too, as a dynamic control must be re-added on each
            // request for its events to fire.
            string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();
            string path = "~/sites/" + sitedir + "/ascx/PhotoAlbums.ascx";
            Control ctl = this.Page.LoadControl(path);
            this.phtemplate.Controls.Add(ctl);
        }
    }
}
