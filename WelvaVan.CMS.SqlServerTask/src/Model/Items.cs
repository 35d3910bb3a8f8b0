/*
 * Property bags for photo, link, vote, keyword, notice, slide and comment rows, with no behaviour.
 * Only mblog_slide gives a property a starting value: addtime is set to DateTime.Now when the
 * object is created. Elsewhere ints start at 0 and strings at null. mt_comment keeps articleid,
 * state and auditid as strings and its two times as nullable DateTime.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_photo (表 t_photo)
    /// </summary>
    public class mt_photo
    {
        /// <summary>
        /// Holds the album key as an int; this class itself has no id property.
        /// </summary>
        public int AlbumsID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string IpAddress { get; set; }
        public int type { get; set; }
        public string fname { get; set; }
        public string filepath { get; set; }
    }

    /// <summary>
    /// 实体类:mt_links (表 t_links)
    /// </summary>
    public class mt_links
    {
        public int id { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string logo { get; set; }
        public int orderid { get; set; }
        /// <summary>
        /// The FriendLink control lists only rows whose ispass is 1.
        /// </summary>
        public int ispass { get; set; }
        public int issys { get; set; }
        public string username { get; set; }
    }

    /// <summary>
    /// 实体类:t_vote (表 t_vote)
    /// </summary>
    public class t_vote
    {
        /// <summary>
        /// The vote's title, options and counts are all strings, so any structure inside them is up
        /// to the code that reads them.
        /// </summary>
        public string votetitle { get; set; }
        public string vote { get; set; }
        public string votenum { get; set; }
        public int votetype { get; set; }
        public int flag { get; set; }
    }

    /// <summary>
    /// 实体类:mt_keyword (表 t_keyword)
    /// </summary>
    public class mt_keyword
    {
        public int KeyId { get; set; }
        public string KeyWord { get; set; }
    }

    /// <summary>
    /// 实体类:mt_placard (表 T_Placard)
    /// </summary>
    public class mt_placard
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// AddTime is a string here, unlike the DateTime times in the other classes.
        /// </summary>
        public string AddTime { get; set; }
    }

    /// <summary>
    /// 实体类:mblog_slide (表 blog_slide)
    /// </summary>
    public class mblog_slide
    {
        public int id { get; set; }
        public string title { get; set; }
        public string linkurl { get; set; }
        public string picurl { get; set; }
        /// <summary>
        /// The initializer runs at construction, so the value is the server's local time when the
        /// object was built, not when the row is saved.
        /// </summary>
        public DateTime addtime { get; set; } = DateTime.Now;
        public int orderid { get; set; }
    }

    /// <summary>
    /// 实体类:mt_comment (表 T_COMMENT)
    /// </summary>
    public class mt_comment
    {
        public int id { get; set; }
        public string articleid { get; set; }
        public string username { get; set; }
        /// <summary>
        /// Nullable, so a comment without a time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? addtime { get; set; }
        public string commentgrade { get; set; }
        public string content { get; set; }
        public string state { get; set; }
        public DateTime? audittime { get; set; }
        public string auditid { get; set; }
        public string ipaddress { get; set; }
        public int? type { get; set; }
    }
}
