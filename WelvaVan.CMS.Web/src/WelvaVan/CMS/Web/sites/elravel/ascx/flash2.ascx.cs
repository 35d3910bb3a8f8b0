/*
 * User control that builds pipe-separated strings of titles, links and picture paths from up to
 * five photo albums flagged with flash=1, optionally limited to one class, for markup to feed a
 * focus-image player. Hosts set Width, Height and ClassId, and Page_Load derives the player sizes
 * from them. basepath comes from SysConfig.BasePath.
 */
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
    using WelvaVan.CMS.SqlServerTask;
    using WelvaVan.CMS.Config;
    using System;
    using System.Data;
    using System.Web.UI;

    public class flash2 : UserControl
    {
        public string basepath = "";
        public string links = "";
        public string pics = "";
        public string texts = "";
        public int interval_time = 5;
        public int text_height = 20;
        public string text_align = "center";

        public int width = 0;
        public int height = 0;
        public string classid = "0";
        public int focus_width = 0;
        public int focus_height = 0;
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public string ClassId
        {
            get
            {
                return classid;
            }
            set
            {
                classid = value;
            }
        }
        public int swf_height = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.focus_width = this.width;
            this.focus_height = this.height;
            // The player's height adds the caption strip to the image height, so Height 200 gives
            // 200 + 20 = 220.
            this.swf_height = this.focus_height + this.text_height;

            this.basepath = SysConfig.BasePath;
            st_photoAlbums albums = new st_photoAlbums();
            string strwhere = "flash=1 ";
            // classid "0" means no class filter.
            if (classid != "0")
            {
                strwhere += " and classid= " + classid;
            }
            DataSet ds = albums.GetList(strwhere);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row is prepended, so the strings come out in reverse query order: rows
                    // A then B give "B|A|".
                    this.texts = ds.Tables[0].Rows[i]["title"].ToString() + "|" + this.texts;
                    this.links = "photolist.aspx?albumsid=" + ds.Tables[0].Rows[i]["id"].ToString() + "|" + this.links;
                    this.pics = ds.Tables[0].Rows[i]["filepath"].ToString() + "/"+ ds.Tables[0].Rows[i]["fname"].ToString()+ "|" + this.pics;
                    // The break comes after row i is added when i exceeds 3, so at most five rows
                    // (i = 0 to 4) are used.
                    if (i > 3)
                    {
                        break;
                    }
                }
                // Drops the trailing "|". This runs only when at least one row was added, so each
                // string is non-empty.
                this.texts = this.texts.Substring(0, this.texts.Length - 1);
                this.links = this.links.Substring(0, this.links.Length - 1);
                this.pics = this.pics.Substring(0, this.pics.Length - 1);
            }
        }
    }
}
