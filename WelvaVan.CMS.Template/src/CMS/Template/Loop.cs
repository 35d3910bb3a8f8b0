/*
 * Expands the loop tags of a page template into HTML. Each method finds its own {SPM:...} blocks
 * by regex, reads their attributes with TagVal and loads rows from st_article, st_class or
 * st_links. It then replaces the whole block with its inner text repeated once per row, with that
 * row's placeholders filled in. Every method takes and returns the full content string, so callers
 * run them one after another on the same text. A block whose query returns no rows is replaced by
 * nothing. {SPM:flash} is a single tag that becomes a self-contained slideshow.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Template
{
    /// <summary>
    /// 循环标签：文章列表 {SPM:article}、栏目 {SPM:column}、友情链接 {SPM:friendlink}、幻灯片 {SPM:flash}。
    /// 只处理自己的标签，块外的 {id}、{title}、{SOLLAZA:*}、{fm:*} 等留给 ContentPage 和 List。
    /// </summary>
    public class Loop
    {
        #region 标签属性
        /// <summary>
        /// 取属性 name 的值（name="v"、name='v' 或 name=v），名称不分大小写，没有则返回 null
        /// </summary>
        public static string TagVal(string attributes, string name)
        {
            // Each match is key = value, where the value is double-quoted, single-quoted, or bare
            // up to whitespace, a quote or '}'. All three alternatives fill the same value group,
            // so it holds whichever one matched. The first key equal to name, ignoring case, wins:
            // for "ClassID=5 Orders='hot' count=8" and name "COUNT" the result is "8". A null
            // attributes string is searched as empty, and name="" gives "" rather than null.
            Regex r = new Regex(@"(?<key>\w+)\s*=\s*(?:""(?<value>[^""]*)""|'(?<value>[^']*)'|(?<value>[^\s""'\}]+))", RegexOptions.IgnoreCase);
            foreach (Match m in r.Matches(attributes ?? ""))
            {
                if (string.Compare(m.Groups["key"].Value, name, true) == 0)
                {
                    return m.Groups["value"].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// An attribute that is missing or written empty takes def, so Count="" behaves like no
        /// Count at all and yields "10" in the article tag.
        /// </summary>
        private static string TagVal(string attributes, string name, string def)
        {
            string s = TagVal(attributes, name);
            return (s == null || s == "") ? def : s;
        }

        private static Regex BlockRegex(string name)
        {
            // The body is matched lazily and ends at the first closing tag of the same name. A
            // block nested inside another of the same name therefore closes the outer one early. A
            // tag with no attributes leaves the attributes group empty, which TagVal treats as no
            // attributes.
            return new Regex(@"\{" + name + @"(?:\s+(?<attributes>[^\}]*))?\}(?<text>[\s\S]*?)\{/" + name + @"\}", RegexOptions.IgnoreCase);
        }

        private static string Field(DataRow row, string column)
        {
            // A column the query did not return gives "" instead of throwing, so its placeholder
            // simply disappears from the output.
            return row.Table.Columns.Contains(column) ? row[column].ToString() : "";
        }
        #endregion

        #region 文章列表
        /// <summary>
        /// {SPM:article ClassID=0 SpecialID=0 Count=10 Flash=0 IsTop=0 Commend=0 Head=0 Orders="new"}...{/SPM:article}：
        /// 每篇文章输出一次块内文字，块内可用 {index} {id} {title} {title len=N} {imgfile} {addtime} {url} {author} {source}；
        /// 没有文章时整块去掉。classid 是标签未写 ClassID 时的栏目。
        /// </summary>
        public static string Analysis_Article(string content, string classid, int a, int b)
        {
            st_article article = new st_article();
            // Matches are taken from the content as it was before any replacement. Replace swaps
            // every identical copy of a block at once, so a second identical block is already gone
            // when its turn comes, and its query runs with nothing left to replace.
            foreach (Match match in BlockRegex("SPM:article").Matches(content))
            {
                string attr = match.Groups["attributes"].Value;
                string text = match.Groups["text"].Value;
                // A ClassID in the tag overrides the classid argument, which itself counts as 0
                // when empty: classid "7" with a tag lacking ClassID queries column 7. A
                // non-numeric value makes Convert.ToInt32 throw a FormatException.
                int cid = Convert.ToInt32(TagVal(attr, "ClassID", classid == "" ? "0" : classid));
                int specialid = Convert.ToInt32(TagVal(attr, "SpecialID", "0"));
                int istop = Convert.ToInt32(TagVal(attr, "IsTop", "0"));
                int flash = Convert.ToInt32(TagVal(attr, "Flash", "0"));
                int commend = Convert.ToInt32(TagVal(attr, "Commend", "0"));
                int head = Convert.ToInt32(TagVal(attr, "Head", "0"));
                string orders = TagVal(attr, "Orders", "new");
                string count = TagVal(attr, "Count", "10");

                // The arguments go in the order cid, specialid, istop, flash, commend, head,
                // orders, count, which differs from the order they are read above. flash() relies
                // on the same order, and Count is passed on as the tag's text.
                DataTable dt = article.GetArticle(cid, specialid, istop, flash, commend, head, orders, count).Tables[0];
                StringBuilder sb = new StringBuilder();
                int i = 1;
                foreach (DataRow row in dt.Rows)
                {
                    StringBuilder item = new StringBuilder(text);
                    item.Replace("{index}", i.ToString());
                    i++;
                    item.Replace("{id}", Field(row, "id"));
                    // Each {title len=N} tag becomes the title shortened by Tools.ShowWord. Those
                    // tags do not contain the literal "{title}", so the plain replacement below
                    // leaves them alone whichever runs first.
                    item = ReplaceTitleLen(item, Field(row, "title"));
                    item.Replace("{title}", Field(row, "title"));
                    item.Replace("{imgfile}", Field(row, "imgfile"));
                    item.Replace("{addtime}", Field(row, "addtime"));
                    // {url} is filled from the row's filename column.
                    item.Replace("{url}", Field(row, "filename"));
                    item.Replace("{author}", Field(row, "author"));
                    item.Replace("{source}", Field(row, "source"));
                    sb.Append(item);
                }
                content = content.Replace(match.Value, sb.ToString());
            }
            return content;
        }

        /// <summary>
        /// 把 {title len=N} 换成截取 N 个字的标题，{title} 不动
        /// </summary>
        public static StringBuilder ReplaceTitleLen(StringBuilder item, string title)
        {
            // The pattern needs whitespace after "title", so the bare {title} never matches. Only
            // a numeric len replaces a tag: {title len=12} becomes Tools.ShowWord(title, 12),
            // while {title len=x} or {title class=a} stays in the output unchanged. Matches come
            // from a snapshot of item, and each Replace changes every identical tag at once.
            Regex r = new Regex(@"\{title\s+(?<attributes>[^\}]*)\}", RegexOptions.IgnoreCase);
            string s = item.ToString();
            foreach (Match m in r.Matches(s))
            {
                string len = TagVal(m.Groups["attributes"].Value, "len");
                int n;
                if (len != null && int.TryParse(len, out n))
                {
                    item.Replace(m.Value, Tools.ShowWord(title, n));
                }
            }
            return item;
        }
        #endregion

        #region 栏目
        /// <summary>
        /// {SPM:column type="child" cid="N" count="N"}...{/SPM:column}，块内 {classid} {classname} {url}，
        /// 链接到 list.aspx?classid=N；cid 缺省为 classid，"0" 为一级栏目
        /// </summary>
        public static string Analysis_Column(string content, string classid)
        {
            return Analysis_Column(content, classid, null);
        }

        /// <summary>
        /// 同上，链接到各栏目自己目录下生成的 list-{classid}-1.html
        /// </summary>
        public static string Analysis_Column(string content, string classid, string listdir)
        {
            foreach (Match match in BlockRegex("SPM:column").Matches(content))
            {
                string attr = match.Groups["attributes"].Value;
                string text = match.Groups["text"].Value;
                // type reaches GetList only when cid is not "0". count defaults to 100; it is
                // passed to GetList in that case and always caps the loop below.
                string type = TagVal(attr, "type", "child");
                string cid = TagVal(attr, "cid", classid == "" ? "0" : classid);
                int count = Convert.ToInt32(TagVal(attr, "count", "100"));

                st_class cls = new st_class();
                DataTable dt;
                // The test is on the text, so only exactly "0" (the default when classid is empty)
                // lists the top-level columns, ordered by orderid with type ignored. A value like
                // "00" goes to the other branch.
                if (cid == "0")
                {
                    dt = cls.GetList("parentid=0 order by orderid").Tables[0];
                }
                else
                {
                    dt = cls.GetList(type, cid, count.ToString()).Tables[0];
                }
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dt.Rows.Count && i < count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string url;
                    // A null listdir links to the dynamic page: classid 3 gives BasePath +
                    // "/list.aspx?classid=3". Any other value, even "", switches to the generated
                    // page built from the sitedir setting and the row's classdir. For example,
                    // sitedir "main" and classdir "news" give BasePath +
                    // "/sites/main/Article/news/list-3-1.html".
                    if (listdir == null)
                    {
                        url = SysConfig.BasePath + "/list.aspx?classid=" + row["classid"].ToString();
                    }
                    else
                    {
                        string sitedir = ConfigurationManager.AppSettings["sitedir"];
                        url = SysConfig.BasePath + "/sites/" + sitedir + "/Article/" + row["classdir"].ToString() + "/list-" + row["classid"].ToString() + "-1.html";
                    }
                    StringBuilder item = new StringBuilder(text);
                    item.Replace("{classid}", row["classid"].ToString());
                    item.Replace("{classname}", row["classname"].ToString());
                    item.Replace("{url}", url);
                    sb.Append(item);
                }
                content = content.Replace(match.Value, sb.ToString());
            }
            return content;
        }
        #endregion

        #region 友情链接
        /// <summary>
        /// {SPM:friendlink count="N"}...{/SPM:friendlink}，块内 {id} {title} {url} {logo}；
        /// 只取审核通过（ispass=1）的链接，按 orderid 排序；where 为附加条件
        /// </summary>
        public static string Analysis_FriendLink(string content, string where)
        {
            foreach (Match match in BlockRegex("SPM:friendlink").Matches(content))
            {
                string attr = match.Groups["attributes"].Value;
                string text = match.Groups["text"].Value;
                int count = Convert.ToInt32(TagVal(attr, "count", "100"));

                st_links links = new st_links();
                // Only passed links are shown. A non-empty where is appended with "and", so
                // "type=1" gives "ispass=1 and type=1", and it enters the query as SQL text.
                string strWhere = "ispass=1";
                if (where != "")
                {
                    strWhere += " and " + where;
                }
                DataView dv = links.GetList(strWhere).Tables[0].DefaultView;
                // Sorting happens in memory, ascending by orderid, after GetList has returned
                // every matching link. count then keeps the first N rows in that order.
                dv.Sort = "orderid";
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dv.Count && i < count; i++)
                {
                    StringBuilder item = new StringBuilder(text);
                    item.Replace("{id}", dv[i]["id"].ToString());
                    item.Replace("{title}", dv[i]["title"].ToString());
                    item.Replace("{url}", dv[i]["url"].ToString());
                    item.Replace("{logo}", dv[i]["logo"].ToString());
                    sb.Append(item);
                }
                content = content.Replace(match.Value, sb.ToString());
            }
            return content;
        }
        #endregion

        #region 幻灯片
        /// <summary>
        /// {SPM:flash width="300" height="200" classid="N"}：最新的 5 篇幻灯片文章（flash=1，含子栏目）的图片轮播，最新的在前，
        /// 每 5 秒换一张，图片下显示标题，链接到 showarticle.aspx?id=N；没有幻灯片文章时去掉标签
        /// </summary>
        public static string flash(string content)
        {
            Regex r = new Regex(@"\{SPM:flash(?:\s+(?<attributes>[^\}]*))?\}", RegexOptions.IgnoreCase);
            int n = 0;
            foreach (Match match in r.Matches(content))
            {
                string attr = match.Groups["attributes"].Value;
                int focus_width = Convert.ToInt32(TagVal(attr, "width", "300"));
                int focus_height = Convert.ToInt32(TagVal(attr, "height", "200"));
                string classid = TagVal(attr, "classid", "");
                // The caption strip is fixed at 20px below the image, so the box is height + 20
                // tall: the default 200 gives 220. Slides change every 5 seconds.
                int text_height = 20;
                int swf_height = focus_height + text_height;
                int interval_time = 5;
                string text_align = "center";

                st_article art = new st_article();
                // The positional arguments are class (0 when the tag has none), special 0, top 0,
                // flash 1, commend 0, head 0, newest first and at most 5 rows, in the order
                // Analysis_Article uses.
                DataTable dt = art.GetArticle(classid == "" ? 0 : Convert.ToInt32(classid), 0, 0, 1, 0, 0, "new", "5").Tables[0];
                string texts = "", links = "", pics = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    texts += dt.Rows[i]["title"].ToString() + "|";
                    links += SysConfig.BasePath + "/showarticle.aspx?id=" + dt.Rows[i]["id"].ToString() + "|";
                    pics += SysConfig.BasePath + "/" + dt.Rows[i]["imgfile"].ToString() + "|";
                }
                if (dt.Rows.Count == 0)
                {
                    content = content.Replace(match.Value, "");
                    continue;
                }
                texts = texts.Substring(0, texts.Length - 1);
                links = links.Substring(0, links.Length - 1);
                pics = pics.Substring(0, pics.Length - 1);

                // n gives each slideshow shown on the page its own element id (spmflash0,
                // spmflash1 and so on), which its script looks up. A removed tag does not advance
                // it.
                string id = "spmflash" + n++;
                string[] t = texts.Split('|'), l = links.Split('|'), p = pics.Split('|');
                StringBuilder sb = new StringBuilder();
                sb.Append("<div id=\"" + id + "\" style=\"width:" + focus_width + "px;height:" + swf_height + "px;overflow:hidden;text-align:" + text_align + "\">");
                for (int i = 0; i < p.Length; i++)
                {
                    sb.Append("<div" + (i > 0 ? " style=\"display:none\"" : "") + "><a href=\"" + l[i] + "\" target=\"_blank\">");
                    sb.Append("<img src=\"" + p[i] + "\" width=\"" + focus_width + "\" height=\"" + focus_height + "\" border=\"0\" alt=\"" + HtmlAttr(t[i]) + "\" /></a>");
                    sb.Append("<div style=\"height:" + text_height + "px\"><a href=\"" + l[i] + "\" target=\"_blank\">" + t[i] + "</a></div></div>");
                }
                sb.Append("</div>");
                // No whitespace is written between the slide divs, so childNodes holds only the
                // slides. Every 5000 ms the timer hides slide k and shows slide (k+1) mod count;
                // with a single slide no timer starts.
                sb.Append("<script type=\"text/javascript\">(function(){var d=document.getElementById('" + id + "').childNodes,k=0;");
                sb.Append("if(d.length>1)setInterval(function(){d[k].style.display='none';k=(k+1)%d.length;d[k].style.display='';}," + interval_time * 1000 + ");})();</script>");
                content = content.Replace(match.Value, sb.ToString());
            }
            return content;
        }

        private static string HtmlAttr(string s)
        {
            // & is escaped first so the entities added by the later replacements are not escaped
            // again: 'a "b" & c' becomes 'a &quot;b&quot; &amp; c'.
            return s.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
        }
        #endregion
    }
}
