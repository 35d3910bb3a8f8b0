/*
 * Sidebar control that on every load, postbacks included, sets basepath from configuration and
 * binds repboard to the articles whose classid is 8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;using WelvaVan.CMS.Config;
using WelvaVan.CMS.Template;
using System.Data.SqlClient;
using WelvaVan.CMS.SqlServerTask;
namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    public partial class left : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            BindData();
        }

        public string basepath = "";
        public string classname = "";



        private void BindData()
        {
            st_article bll = new st_article();
            // The filter is a fixed string, so the board always shows class 8 whatever the request
            // holds.
            DataSet ds = bll.GetList(" classid=8");
            repboard.DataSource = ds;
            repboard.DataBind();
        }
    }
}
