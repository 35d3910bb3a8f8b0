/*
 * Shows one article, chosen by the id in the request, with its title and its category's name.
 * Page_Load runs BindData on every request and then calls Page.DataBind. This means title,
 * classname and classid are already set when the markup's binding expressions read them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.Config;

namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    /// <summary>
    ///ShowArticle 的摘要说明
    /// </summary>
    public class ShowArticle : System.Web.UI.UserControl
    {
        protected head head1;
        protected WelvaVan.CMS.Controls.Column column1;
        protected Repeater rep1;
        protected foot foot1;

        public string basepath = "";
        public string classname = "";
        public string classid = "";
        public string title = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            string id = Convert.ToString(Request["id"]);
            BindData(id);

            //这样写不管Page_Load在什么情况下加载都没问题了。
            this.Page.DataBind();        
        }
        private void BindData(string id)
        {
            int articleId;
            // A missing or non-numeric id becomes 0, so only an integer reaches the SQL text.
            int.TryParse(id, out articleId);
            WelvaVan.CMS.SqlServerTask.st_article dal = new WelvaVan.CMS.SqlServerTask.st_article();
            DataSet ds_article = dal.GetList("id=" + articleId);
            if (ds_article.Tables[0].Rows.Count > 0)
            {
                title = ds_article.Tables[0].Rows[0]["title"].ToString();
            }
            rep1.DataSource = ds_article;
            rep1.DataBind();
            // With no article, the repeater is still bound, with no rows, and classid and
            // classname stay empty strings.
            if (ds_article.Tables[0].Rows.Count == 0)
            {
                return;
            }
            classid = ds_article.Tables[0].Rows[0]["classid"].ToString();

            WelvaVan.CMS.SqlServerTask.st_class dal_class = new WelvaVan.CMS.SqlServerTask.st_class();
            // The classid used here comes from the article row, not from the request.
            DataSet ds_class = dal_class.GetList("classid=" + classid);
            if (ds_class.Tables[0].Rows.Count > 0)
            {
                classname = ds_class.Tables[0].Rows[0]["classname"].ToString();
            }

        }
    }
}
