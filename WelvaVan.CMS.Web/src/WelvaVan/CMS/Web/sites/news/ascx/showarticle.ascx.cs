/*
 * Shows one article on the first load and records the view. Page_Load turns the id query value
 * into an integer string and passes it to BindData. BindData binds the matching article rows to
 * rep1, then uses the article's classid to fill Literal1 through Engine.GetClass and to look up
 * classname, and increments the view count last. Page.DataBind runs on every request, so binding
 * expressions see whatever the public fields hold.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Template;

namespace WelvaVan.CMS.Web.Sites.news.ascx
{
    public partial class showarticle : System.Web.UI.UserControl
    {
        public string basepath = "";
        public string classid = "";
        public string classname = "";
        public string title = "";
        public string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
                id = Convert.ToString(Request["id"]);
                int articleId;
                // A missing or non-numeric id leaves articleId at 0, so "abc" becomes "0" and the
                // lookup finds no article.
                int.TryParse(id, out articleId);
                id = articleId.ToString();
                BindData(id);
            }
            Page.DataBind();
        }

        private void BindData(string id)
        {
            st_article article = new st_article();
            DataSet ds = article.GetList("id=" + id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                title = ds.Tables[0].Rows[0]["title"].ToString();
            }
            rep1.DataSource = ds;
            rep1.DataBind();
            // With no article the method stops here, so classid, classname and Literal1 stay empty
            // and the view count is not touched.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            classid = ds.Tables[0].Rows[0]["classid"].ToString();

            Literal1.Text = Engine.GetClass(classid);

            st_class c = new st_class();
            DataSet d = c.GetList("classid=" + classid);
            if (d.Tables[0].Rows.Count > 0)
            {
                classname = d.Tables[0].Rows[0]["classname"].ToString();
            }




            // 快讯统计   更新阅读数等
            article.UpdateTotalViews(id);
        }
    }
}
