/*
 * Page that shows the special-topic view by loading Special.ascx from the site folder named by the
 * sitedir app setting into a placeholder, and exposes the configured base path as basepath for its
 * markup.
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
    /// <summary>
    ///Special 的摘要说明
    /// </summary>
    public class Special : System.Web.UI.Page
    {
        protected PlaceHolder phtemplate;

        public string basepath = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;

            string sitedir = System.Configuration.ConfigurationManager.AppSettings["sitedir"].ToString();
            // For a sitedir value of demo the control path is ~/sites/demo/ascx/Special.ascx.
            string ascxFilePath = "~/sites/" + sitedir + "/ascx/Special.ascx";
            Control c = LoadControl(ascxFilePath);
            this.phtemplate.Controls.Add(c);
        }
    }
}
