/*
 * Page whose content is a user control chosen by the sitedir application setting: on each load it
 * stores SysConfig.BasePath for the markup and loads ~/sites/<sitedir>/ascx/shownewsletter.ascx
 * into the phtemplate placeholder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;


namespace WelvaVan.CMS.Web
{
    public class ShowNewsletter : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;

        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            // ToString on a missing sitedir setting throws, so the setting must exist.
            string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();
            string path = "~/sites/" + sitedir + "/ascx/shownewsletter.ascx";
            System.Web.UI.Control myuc = Page.LoadControl(path);
            phtemplate.Controls.Add(myuc);
        }
    }
}
