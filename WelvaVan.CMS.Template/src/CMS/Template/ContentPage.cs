/*
 * Fills CMS page templates with article data. Analysis takes one article, either loaded by id or
 * passed as a row, and replaces brace placeholders with its fields. It HTML-decodes the body and
 * fills {front} and {next} with links to neighbouring articles from st_article.GetNextOrFront, or
 * with fallback text. GetClass builds breadcrumb HTML by walking a class's comma-separated
 * parentpath through st_class lookups. Analysis_Article expands {flycms:article
 * ...}...{/flycms:article} blocks into article lists, optionally laid out as table rows of col
 * cells. TagVal reads the quoted attribute values of each block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Config;
using System.Text;
using System.Text.RegularExpressions;


namespace WelvaVan.CMS.Template
{
	public   class ContentPage
	{
        /// <summary>
        /// 输出ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="content"></param>
        /// <param name="dir"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string Analysis(string id, string content, string dir, string filename)
        {
            st_article article = new st_article();
            // The id is converted with Convert.ToInt32 before it is concatenated into the filter,
            // so a non-numeric id throws FormatException before any query runs.
            DataSet articleDs = article.GetList(" id=" + Convert.ToInt32(id));
            // Rows[0] requires the article to exist. With no matching row, this line throws
            // IndexOutOfRangeException.
            DataRow articleRow = articleDs.Tables[0].Rows[0];

            // {SOLLAZA.Nav} is filled only in this overload, from the article's classid via
            // GetClass. The DataRow overload leaves that placeholder untouched.
            content = content.Replace("{SOLLAZA.Nav}", GetClass(articleRow["classid"].ToString()));
            content = content.Replace("{id}", articleRow["id"].ToString());
            content = content.Replace("{title}", articleRow["Title"].ToString());
            content = content.Replace("{forecolor}", articleRow["forecolor"].ToString());
            content = content.Replace("{imgfile}", articleRow["Imgfile"].ToString());
            content = content.Replace("{addtime}", articleRow["AddTime"].ToString());
            content = content.Replace("{author}", articleRow["Author"].ToString());
            content = content.Replace("{source}", articleRow["Source"].ToString());
            content = content.Replace("{totalviews}", articleRow["totalviews"].ToString());
            // Only the body is HTML-decoded, so it renders as markup. All other fields are
            // inserted exactly as stored.
            content = content.Replace("{content}", HttpContext.Current.Server.HtmlDecode(articleRow["content"].ToString()));
            string urlstr = "";
            DataSet NextOrFront = null;
            #region 显示上一篇
            // The direction strings "front" and "next" select the neighbouring article, and only
            // the first returned row is used.
            NextOrFront = article.GetNextOrFront(id, "front");
            if (NextOrFront.Tables[0].Rows.Count > 0)
            {
                DataRow NextOrFrontRow = NextOrFront.Tables[0].Rows[0];
                // The link is SysConfig.BasePath + "/" + the neighbour's filename. The neighbour's
                // title is HTML-encoded before insertion.
                urlstr = SysConfig.BasePath + "/" + NextOrFrontRow["filename"].ToString();
                content = content.Replace("{front}", "<a href=" + urlstr + ">" + HttpUtility.HtmlEncode(NextOrFrontRow["title"].ToString()) +"</a>");
            }
            else
            {
                // When there is no neighbour, the placeholder is still replaced with fallback
                // text, so no raw {front} is left in the page.
                content = content.Replace("{front}", "暂时没有了");
            }
            #endregion
            #region 显示下一篇
            NextOrFront = article.GetNextOrFront(id, "next");
            if (NextOrFront.Tables[0].Rows.Count > 0)
            {
                DataRow NextOrFrontRow = NextOrFront.Tables[0].Rows[0];
                urlstr = SysConfig.BasePath + "/" + NextOrFrontRow["filename"].ToString();
                content = content.Replace("{next}", "<a href=" + urlstr + ">" + HttpUtility.HtmlEncode(NextOrFrontRow["title"].ToString()) + "</a>");
            }
            else
            {
                content = content.Replace("{next}", "暂时没有了");
            }
            #endregion
            return content;
        }
        /// <summary>
        /// 输出DataRow
        /// </summary>
        /// <param name="row"></param>
        /// <param name="content"></param>
        /// <param name="dir"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string Analysis(DataRow row,  string content, string dir, string filename)
        {
            // The caller supplies the row, so no article lookup is needed here. The row must carry
            // every column named below, or the DataRow indexer throws ArgumentException.
            st_article article = new st_article();
            content = content.Replace("{id}", row["id"].ToString());
            content = content.Replace("{title}", row["Title"].ToString());
            content = content.Replace("{forecolor}", row["forecolor"].ToString());
            content = content.Replace("{imgfile}", row["Imgfile"].ToString());
            content = content.Replace("{addtime}", row["AddTime"].ToString());
            content = content.Replace("{author}", row["Author"].ToString());
            content = content.Replace("{source}", row["Source"].ToString());
            content = content.Replace("{totalviews}", row["totalviews"].ToString());
            content = content.Replace("{content}", HttpContext.Current.Server.HtmlDecode(row["content"].ToString()));
            string urlstr = "";
            DataSet NextOrFront = null;
            #region 显示上一篇
            // The neighbour lookup is keyed by the row's own id, converted to a string.
            NextOrFront = article.GetNextOrFront(row["id"].ToString(), "front");
            if (NextOrFront.Tables[0].Rows.Count > 0)
            {
                DataRow NextOrFrontRow = NextOrFront.Tables[0].Rows[0];
                urlstr = SysConfig.BasePath + "/" + NextOrFrontRow["filename"].ToString();
                content = content.Replace("{front}", "<a href=" + urlstr + ">" + HttpUtility.HtmlEncode(NextOrFrontRow["title"].ToString()) + "</a>");
            }
            else
            {
                content = content.Replace("{front}", "暂时没有了");
            }
            #endregion
            #region 显示下一篇
            NextOrFront = article.GetNextOrFront(row["id"].ToString(), "next");
            if (NextOrFront.Tables[0].Rows.Count > 0)
            {
                DataRow NextOrFrontRow = NextOrFront.Tables[0].Rows[0];
                urlstr = SysConfig.BasePath + "/" + NextOrFrontRow["filename"].ToString();
                content = content.Replace("{next}", "<a href=" + urlstr + ">" + HttpUtility.HtmlEncode(NextOrFrontRow["title"].ToString()) + "</a>");
            }
            else
            {
                content = content.Replace("{next}", "暂时没有了");
            }
            #endregion
            return content;

        }
        #region 获取栏目导航
        /// <summary>
        /// 获取栏目导航
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetClass(string id)
        {

            // The breadcrumb always starts with a home entry. Each entry is followed by a ">"
            // separator, so the output ends with ">".
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<a href='");
            sb1.Append("url");
            sb1.Append("' title='");
            sb1.Append("首页");
            sb1.Append("'>");

            sb1.Append("首页");
            sb1.Append("</a>");
            sb1.Append(">");
            // A class id of "0" yields the home entry alone.
            if (id != "0")
            {
                st_class sclass = new st_class();

                DataSet scls = sclass.GetListByID(id);
                string parentpath = "";
                // An id with no matching class also yields only the home entry.
                int rowCount = scls.Tables[0].Rows.Count;
                if (rowCount > 0)
                {
                    DataRow row = scls.Tables[0].Rows[0];
                    parentpath = row["parentpath"].ToString();
                    // The loop runs from index 1 to Length-2, skipping the first and last path
                    // elements. For example, "0,3,7,12" visits indices 1 and 2, so classes 3 and 7
                    // get entries and "0" and "12" do not.
                    string[] parentIds = parentpath.Split(',');
                    // A parentpath with no commas splits into one element. In that case this
                    // branch adds an entry for the looked-up class itself.
                    if (parentIds.Length > 1)
                    {
                        for (int i = 1; i < parentIds.Length-1; i++)
                        {
                            scls = sclass.GetListByID(parentIds[i]);

                            // Rows[0] requires every parent id in the path to exist as a class, or
                            // this line throws.
                            row = scls.Tables[0].Rows[0];
                            sb1.Append("<a href='");
                            sb1.Append("url");
                            sb1.Append("' title='");
                            sb1.Append(row["classname"].ToString());
                            sb1.Append("'>");
                            sb1.Append(row["classname"].ToString());
                            sb1.Append("</a>");
                            sb1.Append(">");
                        }
                    }
                    else
                    {
                        sb1.Append("<a href='");
                        sb1.Append("url");
                        sb1.Append("' title='");
                        sb1.Append(row["classname"].ToString());
                        sb1.Append("'>");
                        sb1.Append(row["classname"].ToString());
                        sb1.Append("</a>");
                        sb1.Append(">");
                    }
                }
            }
            return sb1.ToString();

        }
        #endregion
        #region 解析文章列表

        public static string Analysis_Article(string content,string colid)
        {
            string attr = "";
            string val = "";
            string rep = "";
           
            st_article article = new st_article();

            // The attributes group stops at the first '}' and cannot contain ']'. The body is
            // matched lazily up to the first closing tag, so blocks do not nest.
            Regex regex = new Regex(@"(\{flycms:article\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/flycms:article\})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Matches are collected from the content as it was before any replacement. Replace
            // removes every copy of a block's full text, so identical blocks are all replaced on
            // the first pass and later passes find nothing.
            foreach (Match match in regex.Matches(content))
            {
                attr = match.Groups["attributes"].ToString();
                val = match.Groups["text"].ToString();
                rep = match.Groups[0].Value;

                //类型
                string type = null;
                // Missing attributes fall back to type "new", cid set to the caller's colid, count
                // "8" and col "0". TagVal lowercases whatever values it returns.
                type = TagVal(attr, "type");
                if (type == null)
                {
                    type = "new";
                }
                //栏目id
                string cid = null;
                cid = TagVal(attr, "cid");
                if (cid == null)
                {
                    cid = colid.ToString();
                }
                //总记录数
                string count = null;
                count = TagVal(attr, "count");
                if (count == null)
                {
                    count = "8";
                }
                //栏目列数
                string col = null;
                col = TagVal(attr, "col");
                if (col == null)
                {
                    col = "0";
                }
                // GetArticle receives the three attribute strings, and the rows it returns drive
                // the rest of this block.
                DataView dv = article.GetArticle(cid, type, count).Tables[0].DefaultView;
                if (dv.Count > 0)
                {
                    int i = 1;
                    StringBuilder sb1 = new StringBuilder();
                    // int.Parse(col) throws if col is not numeric. A col of 0 or less takes the
                    // plain list branch.
                    if (int.Parse(col) > 0)
                    {
                        int totalnum = 1;

                        // totalnum is the row count divided by col, rounded up. For example, 10
                        // rows with col 3 gives 4 table rows.
                        if (dv.Table.Rows.Count % int.Parse(col) == 0)
                        {
                            totalnum = dv.Table.Rows.Count / int.Parse(col);
                        }
                        else
                        {
                            totalnum = dv.Table.Rows.Count / int.Parse(col) + 1;
                        }
                        // k indexes articles across all table rows. i numbers only the filled
                        // cells for {field.index}, starting at 1.
                        int k = 0;
                        for (int j = 1; j <= totalnum; j++)
                        {
                            StringBuilder sbTest = new StringBuilder();

                            sbTest.Append("<table width=100%>");
                            sbTest.Append("<tr>");
                            for (int g = 1; g <= int.Parse(col); g++)
                            {
                                // Slots past the last article add no cell. With 10 rows and col 3,
                                // the fourth row holds one cell.
                                if (k < dv.Table.Rows.Count)
                                {
                                    sbTest.Append("<td>");
                                    sbTest.Append(val);
                                    // Replace runs over the whole sbTest buffer, but it holds only
                                    // the current table row. Earlier cells in that row were
                                    // already filled, so in effect only the newly appended copy of
                                    // val changes.
                                    sbTest = sbTest.Replace("{field.index}", i.ToString());
                                    i++;
                                    sbTest = sbTest.Replace("{field.docid}", dv[k]["docid"].ToString());
                                    sbTest = sbTest.Replace("{field.cid}", dv[k]["cid"].ToString());
                                    sbTest = sbTest.Replace("{field.cname}", dv[k]["cname"].ToString());
                                    sbTest = sbTest.Replace("{field.click}", dv[k]["click"].ToString());
                                    // An empty thumbnail value falls back to
                                    // "/images/thumbnail.jpg".
                                    if (dv[k]["thumbnail"].ToString() == "")
                                    {
                                        sbTest = sbTest.Replace("{field.thumbnail}", @"/images/thumbnail.jpg");
                                    }
                                    else
                                    {
                                        sbTest = sbTest.Replace("{field.thumbnail}", dv[k]["thumbnail"].ToString());
                                    }
                                    sbTest = sbTest.Replace("{field.top}", dv[k]["topclick"].ToString());
                                    sbTest = sbTest.Replace("{field.tread}", dv[k]["tread"].ToString());
                                    sbTest = sbTest.Replace("{field.title}", dv[k]["title"].ToString());
                                    sbTest = sbTest.Replace("field.color", dv[k]["color"].ToString());
                                    sbTest = sbTest.Replace("{field.keywords}", dv[k]["keyword"].ToString());
                                    sbTest = sbTest.Replace("{field.intro}", dv[k]["intro"].ToString());
                                    sbTest = sbTest.Replace("{field.username}", dv[k]["username"].ToString());
                                    // An html column reading "true", in any case, links to the
                                    // stored static path. Any other value links to
                                    // "/article.aspx?docid=" plus the docid.
                                    if (dv[k]["html"].ToString().ToLower() == "true")
                                    {
                                        sbTest = sbTest.Replace("{field.url}", dv[k]["path"].ToString());
                                    }
                                    else
                                    {
                                        sbTest = sbTest.Replace("{field.url}", @"/article.aspx?docid=" + dv[k]["docid"].ToString());
                                    }
                                    sbTest.Append("</td>");
                                }
                                k++;
                            }
                            sbTest.Append("</tr>");
                            sb1.Append(sbTest);
                        }
                        sb1.Append("</table>");
                        content = content.Replace(rep, sb1.ToString());
                    }
                    else
                    {
                        // In list mode, each row emits one copy of the block body with only
                        // {#title#} replaced.
                        foreach (DataRow row in dv.Table.Rows)
                        {
                            StringBuilder sbTest = new StringBuilder();
                            sbTest.Append(val);
                            sbTest = sbTest.Replace("{#title#}",row["title"].ToString());

                            sb1.Append(sbTest);
                        }
                        content = content.Replace(rep, sb1.ToString());
                    }
                }
                else
                {
                    // When no rows come back, the whole block, including its tags, is removed.
                    content = content.Replace(rep, "");
                }
            }
            return content;

        }
        #endregion
        #region
        public static string TagVal(string tag, string tagName)
        {
            // Matches key="value" pairs with double quotes only. Single-quoted and unquoted values
            // are not found.
            Regex r = new Regex(@"(?<key>\w+)\s*=\s*(?<value>""[^""]*"")", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            foreach (Match m in r.Matches(tag))
            {
                // Keys are compared case-insensitively, and the first match wins. The value is
                // lowercased with its quotes removed. For example, 'type="Hot"' asked for "type"
                // returns "hot". A missing key returns null.
                if (m.Groups["key"].ToString().Trim().ToLower() == tagName.ToLower()) return m.Groups["value"].ToString().ToLower().Replace("\"", "");
            }
            return null;
        }
        #endregion
	}
}
