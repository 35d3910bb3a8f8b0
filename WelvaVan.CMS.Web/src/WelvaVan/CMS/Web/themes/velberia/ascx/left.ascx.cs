/*
 * Sidebar control that sets basepath and, on every request including postbacks, binds repboard to
 * the st_article rows of a fixed class.
 */
namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.SqlServerTask;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class left : UserControl
    {
        public string basepath = "";
        public string classname = "";
        protected Repeater repboard;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.basepath = SysConfig.BasePath;
            this.BindData();
        }

        private void BindData()
        {
            st_article art = new st_article();
            // The filter is fixed to class 8 and is not taken from the request.
            DataSet ds = art.GetList(" classid=8");
            this.repboard.DataSource = ds;
            this.repboard.DataBind();
        }
    }
}
