/*
 * Property bag for one channel row, with no behaviour. Every property except ChannelID is either a
 * reference type or a nullable int. A NULL column can therefore stay null, while an unset
 * ChannelID reads 0. Code that reads the int settings must handle null before it uses them as
 * numbers.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_Channel (表 T_Channel)
    /// </summary>
    public class mt_Channel
    {
        /// <summary>
        /// The only non-nullable field, so an unfilled object reports channel 0.
        /// </summary>
        public int ChannelID { get; set; }
        public int? orders { get; set; }
        public int? ColorModes { get; set; }
        public int? FontModes { get; set; }
        public string ChannelName { get; set; }
        public string Caption { get; set; }
        public string ChannelDir { get; set; }
        public int? StopChannel { get; set; }
        public int? IsHidden { get; set; }
        public int? LinkTarget { get; set; }
        public int? ChannelType { get; set; }
        public string ChannelUrl { get; set; }
        public int? modules { get; set; }
        public string ModuleName { get; set; }
        public int? BindDomain { get; set; }
        public string DomainName { get; set; }
        public int? ChannelSkin { get; set; }
        public int? IsCreateHtml { get; set; }
        public string HtmlExtName { get; set; }
        public int? StopUpload { get; set; }
        /// <summary>
        /// Nullable, so a channel with no stored value gives null rather than 0.
        /// </summary>
        public int? MaxFileSize { get; set; }
        public string UpFileType { get; set; }
        public int? IsAuditing { get; set; }
        public int? AppearGrade { get; set; }
        public int? PostGrade { get; set; }
        public int? LeastString { get; set; }
        public int? MaxString { get; set; }
        public int? PaginalNum { get; set; }
        public int? LeastHotHist { get; set; }
        /// <summary>
        /// Kept as free text; any structure inside it is up to the code that reads it.
        /// </summary>
        public string Channel_Setting { get; set; }
        public string ListPageNames { get; set; }
        public string ContentPageNames { get; set; }
        public string SpecialPageNames { get; set; }
        public string setEditor { get; set; }
        public string DomainPath { get; set; }
    }
}
