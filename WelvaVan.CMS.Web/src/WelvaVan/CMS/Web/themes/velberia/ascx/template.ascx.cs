/*
 * Fills five repeaters with article lists on every load, postbacks included. It binds the top 10
 * articles of class 2, the top 8 of classes 6 and 7, and the top 10 picture articles, bound twice,
 * into reppic and reppic1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public partial class template : System.Web.UI.UserControl
    {
        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Base path from the site configuration, read again on every load.
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
            BindData();
        }

        private void BindData()
        {
            //设置绑定数据源
            st_article dal = new st_article();
            rep1.DataSource = dal.GetListByTop("  classid=2 ",10);
            rep1.DataBind();

            rep2.DataSource = dal.GetListByTop("  classid=6 ", 8);
            rep2.DataBind();
            rep3.DataSource = dal.GetListByTop(" classid=7 ", 8);
            rep3.DataBind();
            // Both picture repeaters run the same query, so they get the same ispic=1 rows.
            reppic.DataSource = dal.GetListByTop(" ispic=1 ", 10);
            reppic.DataBind();
            reppic1.DataSource = dal.GetListByTop(" ispic=1 ", 10);
            reppic1.DataBind();
        }
    }
}
