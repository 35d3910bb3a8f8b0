/*
 * Shows one article on the first load and counts the view. BindData reads the article by its
 * integer id and binds it to rep1. It then uses the article's classid to fill Literal1 through
 * Engine.GetClass and to look up classname, and increments the view count last. Page.DataBind runs
 * on every request.
 */
using System;
using System.Data;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.Template;
using WelvaVan.CMS.Controls;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public class ShowArticle : System.Web.UI.UserControl
    {
        protected head head1;
        protected Column column1;
        protected Article Article1;
        protected Article Article2;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Repeater rep1;
        protected WelvaVan.CMS.Web.Sites.elravel.ascx.foot foot1;

        public string basepath = "";
        public string classid = "";
        public string classname = "";
        public string title = "";
        public string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                //载入参数
                basepath = SysConfig.BasePath;

                //获取参数
                id = Convert.ToString(Request["id"]);
                // The raw id text is passed on and parsed inside BindData, so the id field keeps
                // the unparsed request value.
                BindData(id);
            }

            this.Page.DataBind();
        }
       

        private void BindData(string id)
        {
            st_article st_articleBLL = new st_article();
            int articleId;
            // A missing or non-numeric id gives 0, so the lookup runs as "id=0".
            int.TryParse(id, out articleId);
            DataSet ds = st_articleBLL.GetList("id=" + articleId);
            if (ds.Tables[0].Rows.Count > 0)
            {
                title = ds.Tables[0].Rows[0]["title"].ToString();
            }
            rep1.DataSource = ds;
            rep1.DataBind();
            // Without a matching article the method ends here: rep1 is bound empty, and the class
            // data and view count are left untouched.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            classid = ds.Tables[0].Rows[0]["classid"].ToString();
            Literal1.Text = Engine.GetClass(classid);

            st_class classbll = new st_class();
            DataSet cDs = classbll.GetList("classid=" + classid);
            if (cDs.Tables[0].Rows.Count > 0)
            {
                classname = cDs.Tables[0].Rows[0]["classname"].ToString();
            }

            st_articleBLL.UpdateTotalViews(articleId.ToString()); //调用增加点击数方法
        }
    }
}
