/*
 * User control that copies the configured site base path into the public basepath field on each
 * load, for its markup to use.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    /// <summary>
    ///head 的摘要说明
    /// </summary>
    public class head : System.Web.UI.UserControl
    {
        public string basepath = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
        }
    }
}
