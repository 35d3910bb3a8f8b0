/*
 * Builds three pipe-separated strings of titles, article links and image files from articles
 * marked flash=1, and exposes them as public fields.
 */
namespace WelvaVan.CMS.Web.themes.garvevo.ascx
{
    using WelvaVan.CMS.Config;
    using WelvaVan.CMS.SqlServerTask;
    using System;
    using System.Data;
    using System.Web.UI;

    public class flash : UserControl
    {
        public string basepath = "";
        public string links = "";
        public string pics = "";
        public string texts = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.basepath = SysConfig.BasePath;
            st_article art = new st_article();
            DataSet ds = art.GetList(" flash=1 ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Values are prepended, so the strings list rows in reverse order: rows A, B
                    // and C give "C|B|A|" before the trim.
                    this.texts = ds.Tables[0].Rows[i]["title"].ToString() + "|" + this.texts;
                    this.links = "showarticle.aspx?id=" + ds.Tables[0].Rows[i]["id"].ToString() + "|" + this.links;
                    this.pics = ds.Tables[0].Rows[i]["imgfile"].ToString() + "|" + this.pics;
                    // The loop breaks once i reaches 2, so at most three rows are used.
                    if (i > 1)
                    {
                        break;
                    }
                }
                // This removes the trailing "|". It runs only when at least one row was added, so
                // no string is empty here.
                this.texts = this.texts.Substring(0, this.texts.Length - 1);
                this.links = this.links.Substring(0, this.links.Length - 1);
                this.pics = this.pics.Substring(0, this.pics.Length - 1);
            }
        }
    }
}
