/*
 * Shows the board page by loading a fixed theme's showboard.ascx into phtemplate and exposing the
 * configured base path in basepath.
 */
using System;
using WelvaVan.CMS.Config;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web
{
    public class ShowBoard : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;
        public string basepath = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            basepath = SysConfig.BasePath;
            // The theme folder is fixed here, unlike search, which takes its folder from
            // configuration.
            string ascxfile = "~/themes/velberia/ascx/showboard.ascx";
            Control ctl = this.Page.LoadControl(ascxfile);
            phtemplate.Controls.Add(ctl);
        }
    }
}
