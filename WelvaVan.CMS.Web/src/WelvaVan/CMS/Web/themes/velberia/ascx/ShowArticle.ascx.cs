/*
 * Shows one article and its class name on every request, postbacks included. Page_Load reduces a
 * bad id to "0". BindData then binds the article rows to rep1 and, when a row exists, reads its
 * classid and looks up classname.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;
namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public partial class ShowArticle : System.Web.UI.UserControl
    {
        public string basepath = "";
        public string classname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
             String id=Convert.ToString(Request["id"]);
             int articleId;
             // Only a missing or non-numeric id is replaced, so "abc" becomes "0"; a value that
             // parses is passed on as it was sent.
             if (!int.TryParse(id, out articleId))
             {
                 id = "0";
             }
             BindData(id);

        }
        void BindData(string id)
        {
            st_article article = new st_article();
            DataSet ds = article.GetList("id="+id);
            rep1.DataSource = ds;
            rep1.DataBind();
            if (ds.Tables[0].Rows.Count > 0)
            {
                string classid = ds.Tables[0].Rows[0]["classid"].ToString();
                st_class sclass = new st_class();
                DataSet ds1 = sclass.GetList("classid=" + classid);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    classname = ds1.Tables[0].Rows[0]["classname"].ToString();
                }
            }
        }
    }
}
