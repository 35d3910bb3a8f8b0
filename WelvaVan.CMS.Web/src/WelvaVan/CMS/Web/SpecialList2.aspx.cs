/*
 * Builds the special-list page by loading a site-specific user control. Its path comes from the
 * sitedir app setting: "news" gives "~/sites/news/ascx/Special_List.ascx". The control goes into
 * phtemplate.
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
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.Web
{
    public class SpecialList2 : System.Web.UI.Page
    {
        protected global::System.Web.UI.WebControls.PlaceHolder phtemplate;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The control is added only on the first request; on postbacks phtemplate stays empty
            // and basepath keeps "".
            if (!this.IsPostBack)
            {
                //载入参数
                basepath = SysConfig.BasePath;
                string sitedir = ConfigurationManager.AppSettings["sitedir"].ToString();
                string tpltFile = "~/sites/" + sitedir + "/ascx/Special_List.ascx";
                System.Web.UI.Control textcontrol = this.LoadControl(tpltFile);
                this.phtemplate.Controls.Add(textcontrol);
            }
        }

        /// <summary>
        /// Public so the page markup can read it.
        /// </summary>
        public string basepath = "";
    }
}
