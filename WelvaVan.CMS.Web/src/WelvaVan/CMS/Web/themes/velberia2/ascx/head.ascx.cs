/*
 * Exposes SysConfig.BasePath to the header markup through the public basepath field, filled on
 * every load.
 */
using System;
namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    public class head : System.Web.UI.UserControl
    {
        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
        }
    }
}
