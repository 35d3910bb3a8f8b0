/*
 * Builds the article special page at run time. On every load it reads the site folder from the
 * sitedir app setting, loads that site's ArticleSpecial user control and adds it to the phtemplate
 * placeholder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WelvaVan.CMS.Web
{
    public partial class ArticleSpecial : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = Config.SysConfig.BasePath;
            // If the sitedir key is absent, the indexer returns null and ToString throws, so the
            // page fails to load.
            string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();
            string ascxFile = "~/sites/" + sitedir + "/ascx/ArticleSpecial.ascx";
            System.Web.UI.Control ctrl =Page.LoadControl(ascxFile);
            phtemplate.Controls.Add(ctrl);
        }

        /// <summary>
        /// Public so markup expressions can read it.
        /// </summary>
        public string basepath = "";
    }
}
