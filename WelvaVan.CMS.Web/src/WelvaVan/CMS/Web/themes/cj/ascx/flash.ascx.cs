/*
 * Prepares focus-image slideshow data for the cj theme with the same logic as the news site's
 * flash control. Host-set Width and Height give swf_height, including the caption strip. Up to
 * five flash=1 articles, optionally limited to one class, are joined into '|'-separated title,
 * link and image strings for the markup.
 */
using System;
using System.Data;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.BLL;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
    public class flash : System.Web.UI.UserControl
    {
        public string texts = "";
        public string links = "";
        public string pics = "";
        public string basepath = "";
        public int width = 0;
        public int height = 0;
        public string classid = "";
        //FOCUS_WIDTH:焦点宽度
        public int interval_time = 5;
        public int focus_width = 0;
        public int focus_height = 0;
        public int text_height = 20;
        public string text_align = "center";

        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        public string ClassId
        {
            get { return classid; }
            set { classid = value; }
        }

        public int swf_height = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            //输出
            focus_width = width;
            focus_height = height;
            // With text_height 20, a height of 300 gives swf_height 320.
            swf_height = focus_height + text_height;

            //载入参数
            basepath = SysConfig.BasePath;

            //载入焦点图 
            st_article st_articleBLL = new st_article();
            string strWhere = "flash=1 ";
            if (classid != "")
            {
                int classidValue;
                // A non-numeric classid parses to 0, so the filter becomes "classid= 0" and only
                // an integer is put into the SQL text.
                int.TryParse(classid, out classidValue);
                strWhere += " and classid= " + classidValue;
            }
            DataSet ds = st_articleBLL.GetList(strWhere);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row is prepended, so the strings list rows in reverse query order, each
                    // followed by '|'.
                    texts = ds.Tables[0].Rows[i]["title"].ToString() + "|" + texts;
                    links = "showarticle.aspx?id=" + ds.Tables[0].Rows[i]["id"].ToString() + "|" + links;
                    pics = ds.Tables[0].Rows[i]["imgfile"].ToString() + "|" + pics;
                    // The loop exits after index 4, so no more than five rows are used.
                    if (i == 4)
                    {
                        //只取5个
                        break;
                    }
                }

                //去掉最后的|
                texts = texts.Substring(0, texts.Length - 1);
                links = links.Substring(0, links.Length - 1);
                pics = pics.Substring(0, pics.Length - 1);
            }
        }

    }
}
