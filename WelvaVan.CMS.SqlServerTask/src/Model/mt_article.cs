/*
 * Property bag for one article row, with no behaviour and no id property. Every numeric property
 * is a non-nullable int, so an unset one reads 0. The fields IsTop, Flash, Commend and Head share
 * their names with the flag filters that the Article control parses with ToInt.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_article (表 t_article)
    /// </summary>
    public class mt_article
    {
        public string Title { get; set; }
        public string ForeColor { get; set; }
        /// <summary>
        /// ClassName and CatagoryName are stored next to their ids; nothing in this class keeps
        /// each pair in step.
        /// </summary>
        public int ClassID { get; set; }
        public string ClassName { get; set; }
        public int CatagoryID { get; set; }
        public string CatagoryName { get; set; }
        public string Author { get; set; }
        public string Source { get; set; }
        public string Link { get; set; }
        public string KeyWord { get; set; }
        public string IpAddress { get; set; }
        public int IsComment { get; set; }
        public int IsCheck { get; set; }
        public int SpecialID { get; set; }
        public int IsHide { get; set; }
        public int IsTop { get; set; }
        public int Type { get; set; }
        public int TotalViews { get; set; }
        public int CommentHits { get; set; }
        public string Content { get; set; }
        public int ShowWord { get; set; }
        public int IsPic { get; set; }
        public int Html { get; set; }
        public int Flash { get; set; }
        public int Commend { get; set; }
        public int Head { get; set; }
        public string FileName { get; set; }
        public string ImgFile { get; set; }
    }
}
