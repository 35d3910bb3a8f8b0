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
    public class ShowPhoto : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder phtemplate;

        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            // As on the other template pages, the template is loaded on every request, postbacks
            // included, so its controls exist when postback events fire.
            string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();
            string path = "~/sites/" + sitedir + "/ascx/showphoto.ascx";
            System.Web.UI.Control myuc = Page.LoadControl(path);
            phtemplate.Controls.Add(myuc);
        }
    }
}
