/*
 * Builds three pipe-separated strings for the markup: titles, article links and image file names
 * of the first three articles returned for classid 9, plus SysConfig.BasePath.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using FrameWork.Common;
using WelvaVan.CMS.BLL;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
    public class flash : System.Web.UI.UserControl
    {

        public string texts = "";
        public string links = "";
        public string pics = "";
        public string basepath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            basepath = SysConfig.BasePath;
            st_article article = new st_article();
            DataSet ds = article.GetList(" classid=9 ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each value goes in front of the earlier ones, so rows A, B, C yield
                    // "C|B|A|", reversing the order.
                    texts = ds.Tables[0].Rows[i]["title"].ToString() + "|" + texts;
                    links = "showarticle.aspx?id=" + ds.Tables[0].Rows[i]["id"].ToString() + "|" + links;
                    pics = ds.Tables[0].Rows[i]["filename"].ToString() + "|" + pics;

                    // Stops after the third row, when i is 2.
                    if (i == 2)
                    {
                        break;
                    }
                }
                // Drops the trailing separator; this runs only when at least one row exists, so
                // each string has a separator to drop.
                texts = texts.Substring(0, texts.Length - 1);
                links = links.Substring(0, links.Length - 1);
                pics = pics.Substring(0, pics.Length - 1);
            }
        }
    }
}
