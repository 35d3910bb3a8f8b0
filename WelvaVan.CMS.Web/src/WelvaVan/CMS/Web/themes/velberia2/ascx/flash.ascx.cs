/*
 * Collects up to six articles marked flash=1 into three pipe-separated strings of titles, links
 * and image files, in matching order, for the markup to read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
    public partial class flash : System.Web.UI.UserControl
    {
        public string texts = "";
        public string links="";
        public string pics = "";
        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
            st_article article = new st_article();
            DataSet ds = article.GetList(" flash=1 ");
            if (ds.Tables[0].Rows.Count>0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each value is prepended, so rows A, B, C build "C|B|A|".
                    texts = ds.Tables[0].Rows[i]["title"].ToString() + "|" + texts;
                    links = "showarticle.aspx?id=" + ds.Tables[0].Rows[i]["id"].ToString() + "|" + links;
                    pics = ds.Tables[0].Rows[i]["imgfile"].ToString() + "|" + pics;
                    // Breaking after index 5 caps each string at six entries.
                    if (i >= 5)
                    {
                        break;
                    }
                }
                // This runs only when at least one row was read, so each string ends in a pipe
                // that is cut here.
                texts = texts.Substring(0, texts.Length - 1);
                links = links.Substring(0, links.Length - 1);
                pics = pics.Substring(0, pics.Length - 1);
            }
        }
         
    }
}
