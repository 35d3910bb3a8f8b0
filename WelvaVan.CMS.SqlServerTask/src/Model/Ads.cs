/*
 * Plain property bags for rows of the ad list, ad placement and special tables, with no behaviour.
 * Nullable types let a NULL column stay null instead of becoming 0. On MT_Adlist only id is
 * non-nullable, and on mT_Special only SpecialID and orders are, so those read 0 when unset.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:MT_Adlist (表 T_Adlist)
    /// </summary>
    public class MT_Adlist
    {
        public int id { get; set; }
        /// <summary>
        /// Has the same name and type as mT_AdPlace.boardid.
        /// </summary>
        public int? boardid { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string picurl { get; set; }
        public string Readme { get; set; }
        public string AdCode { get; set; }
        public int? height { get; set; }
        public int? width { get; set; }
        public int? topmargin { get; set; }
        public int? sidemargin { get; set; }
        /// <summary>
        /// Nullable, so an unset start time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? startime { get; set; }
        public int? Type { get; set; }
        public int? isFlash { get; set; }
        public int? IsLock { get; set; }
    }

    /// <summary>
    /// 实体类:mT_AdPlace (表 T_AdPlace)
    /// </summary>
    public class mT_AdPlace
    {
        public int? boardid { get; set; }
        public string BoardName { get; set; }
        public string Readme { get; set; }
        public int? AdRate { get; set; }
        public string FileName { get; set; }
        public int? Maxads { get; set; }
        public int? useup { get; set; }
    }

    /// <summary>
    /// 实体类:mT_Special (表 T_Special)
    /// </summary>
    public class mT_Special
    {
        public int SpecialID { get; set; }
        public int? ChannelID { get; set; }
        public string SpecialName { get; set; }
        public string Topicformat { get; set; }
        public string Readme { get; set; }
        public int orders { get; set; }
        public int? Reopen { get; set; }
        public string SpecialDir { get; set; }
        public int? ChangeLink { get; set; }
        public string SpecialUrl { get; set; }
        public int? isUpdate { get; set; }
        public string PicUrl { get; set; }
        public string SpecialTemplate { get; set; }
    }
}
