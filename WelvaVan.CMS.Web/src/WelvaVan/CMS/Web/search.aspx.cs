/*
 * Shows the search page by loading search.ascx from the ascx folder of the site named by the
 * sitedir setting into phtemplate, and exposes the configured base path in basepath.
 */
using System;
using System.Configuration;
using WelvaVan.CMS.Config;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using System.Data.SqlClient;
using WelvaVan.CMS.IDbTask;

namespace WelvaVan.CMS.Web
{
    public class search : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;
        public string basepath = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            basepath = SysConfig.BasePath;
            // A missing sitedir setting makes this line throw.
            string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();
            string ascxfile = "~/sites/" + sitedir + "/ascx/search.ascx";
            Control ctl = this.Page.LoadControl(ascxfile);
            phtemplate.Controls.Add(ctl);
        }
    }
}
