/*
 * Property bag for the single-site settings row, with no behaviour. It mixes text settings,
 * counters, score amounts and integer switches. All ints are non-nullable, so a value that was
 * never set reads 0.
 */
using System;

namespace WelvaVan.CMS.Model
{
    /// <summary>
    /// 实体类:mt_website (表 t_website)
    /// </summary>
    public class mt_website
    {
        public int id { get; set; }
        public string site_name { get; set; }
        public string site_title { get; set; }
        public string subtitle { get; set; }
        public string site_url { get; set; }
        public string site_domain { get; set; }
        public string site_keyword { get; set; }
        public string site_email { get; set; }
        public string site_copyright { get; set; }
        public int tblogscount { get; set; }
        public int yBlogsCount { get; set; }
        public int AllBlogCount { get; set; }
        public int CommentCount { get; set; }
        public int UserCount { get; set; }
        /// <summary>
        /// The five Score_ fields are ints, so they hold whole-number amounts only.
        /// </summary>
        public int Score_Login { get; set; }
        public int Score_Post { get; set; }
        public int Score_Comment { get; set; }
        public int Score_DelPost { get; set; }
        public int Score_Reg { get; set; }
        /// <summary>
        /// The is_ switches are ints rather than bools, so code that reads them compares numbers.
        /// </summary>
        public int is_enreg { get; set; }
        public string site_friends { get; set; }
        public int log_count { get; set; }
        public int comment_count { get; set; }
        public int message_count { get; set; }
        public int user_count { get; set; }
        public string reg_text { get; set; }
        /// <summary>
        /// Kept as free text; how it is split is up to the code that reads it.
        /// </summary>
        public string lockip { get; set; }
        public int is_code_reg { get; set; }
        public int is_code_login { get; set; }
        public int is_code_comment { get; set; }
        public int is_code_addblog { get; set; }
        public int sitecount { get; set; }
        public int ischeck { get; set; }
    }
}
