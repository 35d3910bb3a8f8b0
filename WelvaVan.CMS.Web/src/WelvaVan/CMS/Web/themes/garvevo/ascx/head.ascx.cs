/*
 * Header control that copies the configured site base path into the public basepath field on each
 * load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    public partial class head : System.Web.UI.UserControl
    {
        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
        }
    }
}
