/*
 * Property bag for one photo album row, with no behaviour. PostDate starts as DateTime.Now when
 * the object is created; other value types start at 0. Sizes are mixed: filesize is an int, while
 * photo_width and photo_height are strings.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_photoAlbums (表 t_photoAlbums)
    /// </summary>
    public class mt_photoAlbums
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Author { get; set; }
        public string Source { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// Local server time at construction, unless it is overwritten before saving.
        /// </summary>
        public DateTime PostDate { get; set; } = DateTime.Now;
        public int ClassID { get; set; }
        public string IpAddress { get; set; }
        public int IsHide { get; set; }
        public int IsComment { get; set; }
        public int catagoryid { get; set; }
        public int TotalViews { get; set; }
        public int IsTop { get; set; }
        public string FileName { get; set; }
        public int CommentHits { get; set; }
        public int type { get; set; }
        public string fname { get; set; }
        public string TagID { get; set; }
        public string TagName { get; set; }
        public string classname { get; set; }
        public int isbest { get; set; }
        public int IsCheck { get; set; }
        public string filepath { get; set; }
        public string fileext { get; set; }
        public int filesize { get; set; }
        /// <summary>
        /// Strings rather than ints, so they must be parsed before any arithmetic.
        /// </summary>
        public string photo_width { get; set; }
        public string photo_height { get; set; }
        public string catagoryname { get; set; }
        public int Flash { get; set; }
        public int Commend { get; set; }
        public string KeyWord { get; set; }
        public int SpecialID { get; set; }
        public string ImgFile { get; set; }
        /// <summary>
        /// A second image string kept next to ImgFile.
        /// </summary>
        public string sImgFile { get; set; }
    }
}
