/*
 * Holds a category id and display name, defaulting to 2 and 新闻列表. On the first request it
 * overrides them from the request, then data-binds the page so binding expressions can read these
 * public fields and the site base path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    public partial class module : System.Web.UI.UserControl
    {

        public String classid = "2";
        public String classname = "新闻列表";
        public string basepath = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                // Request[...] searches the query string, form, cookies and server variables; a
                // missing key keeps the default.
                if (Request["classid"] != null)
                {
                    classid = Request["classid"].ToString();
                }
                if (Request["classname"] != null)
                {
                    classname = Request["classname"].ToString();
                }
                
                Page.DataBind(); 
            }
        }

    }
}
