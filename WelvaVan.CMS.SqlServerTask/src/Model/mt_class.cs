/*
 * Property bag for one column row, with no behaviour. The tree is recorded several ways: ParentID,
 * Depth and RootID as ints, ParentPath and arrChildID as strings, plus the PrevID and NextID
 * neighbours and OrderID. Nothing in this class keeps these fields in agreement, so code that
 * changes one must update the related ones. All ints are non-nullable and read 0 when unset.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_class (表 t_class)
    /// </summary>
    public class mt_class
    {
        public int ClassID { get; set; }
        public int ChannelID { get; set; }
        public string ClassName { get; set; }
        public int ClassType { get; set; }
        public int OpenType { get; set; }
        public int ParentID { get; set; }
        /// <summary>
        /// Stored as a string, unlike ParentID.
        /// </summary>
        public string ParentPath { get; set; }
        public int Depth { get; set; }
        public int RootID { get; set; }
        public int Child { get; set; }
        /// <summary>
        /// Stored as one string rather than a list.
        /// </summary>
        public string arrChildID { get; set; }
        public int PrevID { get; set; }
        public int NextID { get; set; }
        public int OrderID { get; set; }
        public string Readme { get; set; }
        public int Setting { get; set; }
        public string LinkUrl { get; set; }
        public string ClassPicUrl { get; set; }
        public string ClassDir { get; set; }
        public string ParentDir { get; set; }
        public int SkinID { get; set; }
        public int TemplateID { get; set; }
        public int ShowOnTop { get; set; }
        public int ShowOnIndex { get; set; }
        public int IsElite { get; set; }
        public int EnableAdd { get; set; }
        public int EnableProtect { get; set; }
        public int MaxPerPage { get; set; }
        public int DefaultItemTemplate { get; set; }
        public int DefaultItemSkin { get; set; }
        public int ItemListOrderType { get; set; }
        public int ItemOpenType { get; set; }
        public int ItemCount { get; set; }
        public int ClassPurview { get; set; }
        public int EnableComment { get; set; }
        public int CheckComment { get; set; }
        public int PresentExp { get; set; }
        /// <summary>
        /// These templates are text, while TemplateID beside them is an int.
        /// </summary>
        public string ListPageTemplate { get; set; }
        public string ContentPageTemplate { get; set; }
        public string ContentPageFormat { get; set; }
    }
}
