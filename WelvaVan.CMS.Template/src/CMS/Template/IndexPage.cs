/*
 * Fills article templates. Analysis puts one article's fields into detail-page placeholders and
 * adds links to the previous and next articles, choosing a static /buildhtml page or
 * ShowArticle.aspx by each neighbour's html flag. Analysis_Article finds each flycms:article
 * block, reads its attributes through TagVal and loads matching articles. It then repeats the
 * block's inner text once per row, either as a grid of col cells per row or as a plain sequence.
 * Block tags and attribute names match case-insensitively, and a block with no rows is removed
 * from the page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Template
{
    /// <summary>
    /// IndexPage：内容页标签解析类
    /// </summary>
    public class IndexPage
    {
        #region 内容页解析
        /// <summary>
        /// content
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="content">模板内容</param>       
        public static string Analysis(string id, string content)
        {   
            st_article obj = new st_article();
            int articleId;
            // A non-numeric id leaves articleId at 0, and only the parsed integer, not the raw id
            // text, is placed in the filter.
            int.TryParse(id, out articleId);
            DataSet ds = obj.GetList(" id=" + articleId);
            if (ds.Tables[0].Rows.Count == 0)
            {
                // No matching article leaves every placeholder untouched, including front and
                // next.
                return content;
            }
            DataRow dr = ds.Tables[0].Rows[0];

            content = content.Replace("{#flycms:content.Id#}", dr["id"].ToString());
            content = content.Replace("{#flycms:content.Title#}", dr["Title"].ToString());
            content = content.Replace("{#flycms:content.ForeColor#}", dr["forecolor"].ToString());
            content = content.Replace("{#flycms:content.ImgFile#}", dr["Imgfile"].ToString());
            content = content.Replace("{#flycms:content.AddTime#}", dr["AddTime"].ToString());
            content = content.Replace("{#flycms:content.Author#}", dr["Author"].ToString());
            content = content.Replace("{#flycms:content.Source#}", dr["Source"].ToString());
            content = content.Replace("{#flycms:content.Hits#}", dr["hits"].ToString());
            // Field values, body included, are inserted as stored without HTML encoding; only the
            // neighbour titles below are encoded.
            content = content.Replace("{#flycms:content.Content#}", dr["content"].ToString());

            //取得上一页及下一页的内容
            DataSet ds1 = obj.GetNextOrFront(articleId.ToString(), "front");
            DataRow dr1;
            // link is shared by both neighbour lookups and is not reset between them. An html flag
            // other than "1" or "0" leaves it empty for the previous link, or still holding the
            // previous article's address for the next link.
            string link = "";                        
            if (ds1.Tables[0].Rows.Count > 0)
            {   //判断上一页内容是否有生成静态
                dr1 = ds1.Tables[0].Rows[0];
                if (dr1["html"].ToString() == "1")
                {
                    link = "/buildhtml/" + dr1["id"].ToString() + ".htm";//静态生成路径
                }
                else if (dr1["html"].ToString() == "0")
                {
                    link = "ShowArticle.aspx?id=" + dr1["id"].ToString();//没有生成的，用原本的地址
                }
                content = content.Replace("{#flycms:content.front#}", "<a href=" + link + ">"+ HttpUtility.HtmlEncode(dr1["title"].ToString()) + "</a>");
            }
            else
            {
                // Without a previous article the placeholder is removed rather than left in the
                // page.
                content = content.Replace("{#flycms:content.front#}", "");
            }
            //取得下一页的内容
            DataSet ds2 = obj.GetNextOrFront(articleId.ToString(), "next");
            if (ds2.Tables[0].Rows.Count > 0)
            {   //判断下一页内容是否有生成静态
                dr1 = ds2.Tables[0].Rows[0];
                if (dr1["html"].ToString() == "1")
                {
                    link = "/buildhtml/" + dr1["id"].ToString() + ".htm";//静态生成路径
                }
                else if (dr1["html"].ToString() == "0")
                {
                    link = "ShowArticle.aspx?id=" + dr1["id"].ToString();//没有生成的，用原本的地址
                }

                content = content.Replace("{#flycms:content.next#}", "<a href=" + link + ">"+ HttpUtility.HtmlEncode(dr1["title"].ToString())+"</a>");
            }
            else
            {
                content = content.Replace("{#flycms:content.next#}", "");
            }

            return content;
        }
        #endregion
        
        #region 列表页解析
        /// <summary>
        /// 列表页解析
        /// </summary>
        /// <param name="content">模板内容</param>
        /// <param name="colid">栏目ID</param>
        public static string Analysis_Article(string content, string colid)
        {
            string attributes = "", text = "", originalTag = "";
            st_article obj = new st_article();
            // attributes takes the text between the tag name and the closing brace, and the lazy
            // body ends at the first {/flycms:article}, so a nested block would end its outer one
            // early.
            Regex articleRegex = new Regex(@"(\{flycms:article\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/flycms:article\})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match in articleRegex.Matches(content))
            {
                attributes = match.Groups["attributes"].ToString();
                text = match.Groups["text"].ToString();
                originalTag = match.Groups[0].Value;
                //属性值
                string typename = null;
                // TagVal lowercases values, so every attribute reaches the query in lower case.
                // The defaults are type new, cid from the colid argument, count 8 and col 0.
                typename = TagVal(attributes, "type");
                if (typename == null)
                {
                    typename = "new";
                }
                string cid = null;
                cid = TagVal(attributes, "cid");
                if (cid == null)
                {
                    cid = colid.ToString();
                }
                string count = null;
                count = TagVal(attributes, "count");
                if (count == null)
                {
                    count = "8";
                }
                string col = null;
                col = TagVal(attributes, "col");
                if (col == null)
                {
                    col = "0";
                }
               
                DataView dataview = obj.GetArticle(cid, typename, count).Tables[0].DefaultView;
                if (dataview.Count > 0)
                {
                    int sid = 1;
                    StringBuilder resultStr = new StringBuilder();
                    // col must be an integer string: int.Parse throws FormatException on anything
                    // else, and zero or a negative number selects the plain list branch below.
                    if (int.Parse(col) > 0)
                    {
                        int len = 1;
                        // len is the ceiling of rows over col: 5 rows with col 2 gives 5/2 = 2
                        // plus 1, so 3 rows holding 2, 2 and 1 items. In the last row p reaches 5,
                        // which is past the data and adds no cell.
                        if ((dataview.Table.Rows.Count) % (int.Parse(col)) == 0)
                        {
                            len = dataview.Table.Rows.Count / int.Parse(col);
                        }
                        else
                            len = dataview.Table.Rows.Count / int.Parse(col) + 1;
                        int p = 0;
                        for (int j = 1; j <= len; j++)
                        {
                            StringBuilder trstr = new StringBuilder();
                            trstr.Append("<table width=100%>");
                            trstr.Append("<tr>");
                            for (int i = 1; i <= int.Parse(col); i++)
                            {
                                if (p < dataview.Table.Rows.Count)
                                {
                                    trstr.Append("<td>");
                                    trstr.Append(text);
                                    // Each Replace runs over the whole row builder, but earlier
                                    // cells already had their fields filled, so only the newly
                                    // appended copy of text still holds tokens.
                                    trstr = trstr.Replace("{field.index}", sid.ToString());
                                    // sid is a running 1-based position across the whole block,
                                    // not reset per row.
                                    sid++;
                                    trstr = trstr.Replace("{field.docid}", dataview[p]["docid"].ToString());
                                    trstr = trstr.Replace("{field.cid}", dataview[p]["cid"].ToString());
                                    trstr = trstr.Replace("{field.cname}", dataview[p]["cname"].ToString());
                                    trstr = trstr.Replace("{field.click}", dataview[p]["click"].ToString());
                                    if (dataview[p]["thumbnail"].ToString() == "")
                                    {
                                        trstr = trstr.Replace("{field.thumbnail}", "/images/thumbnail.jpg");
                                    }
                                    else
                                    {
                                        trstr = trstr.Replace("{field.thumbnail}", dataview[p]["thumbnail"].ToString());
                                    }
                                    trstr = trstr.Replace("{field.top}", dataview[p]["topclick"].ToString());
                                    trstr = trstr.Replace("{field.tread}", dataview[p]["tread"].ToString());
                                    trstr = trstr.Replace("{field.title}", dataview[p]["title"].ToString());
                                    // This token has no braces, so every "field.color" substring
                                    // in the cell, wherever it appears, becomes the color value.
                                    trstr = trstr.Replace("field.color", dataview[p]["color"].ToString());
                                    trstr = trstr.Replace("{field.keywords}", dataview[p]["keyword"].ToString());
                                    trstr = trstr.Replace("{field.intro}", dataview[p]["intro"].ToString());
                                    trstr = trstr.Replace("{field.username}", dataview[p]["username"].ToString());
                                    // An html value of true, in any case, links to the stored
                                    // path; any other value links to the dynamic article.aspx page
                                    // by docid.
                                    if (dataview[p]["html"].ToString().ToLower() == "true")
                                    {
                                        trstr = trstr.Replace("{field.url}", dataview[p]["path"].ToString());
                                    }
                                    else
                                    {
                                        trstr = trstr.Replace("{field.url}", "/article.aspx?docid=" + dataview[p]["docid"].ToString());
                                    }
                                    trstr.Append("</td>");
                                }
                                p++;
                            }
                            trstr.Append("</tr>");
                            resultStr.Append(trstr);
                        }
                        resultStr.Append("</table>");
                        content = content.Replace(originalTag, resultStr.ToString());
                    }
                    else
                    {
                        // With no positive col, each row repeats the body with only the title,
                        // imgfile and filename tokens filled, using the {#...#} token style rather
                        // than the grid's.
                        foreach (DataRow dr in dataview.Table.Rows)
                        {
                            StringBuilder tempStr = new StringBuilder();
                            tempStr.Append(text);
                            tempStr = tempStr.Replace("{#title#}", dr["title"].ToString());
                            tempStr = tempStr.Replace("{#imgfile#}",dr["imgfile"].ToString());
                            tempStr = tempStr.Replace("{#filename#}", dr["filename"].ToString());
                            resultStr.Append(tempStr);                            
                        }
                        content = content.Replace(originalTag, resultStr.ToString());
                    }
                }
                else
                {
                    // An empty result removes the whole block, body included.
                    content = content.Replace(originalTag, "");
                }
            }
            return content;
        }
        #endregion

        public static string TagVal(string tag, string tagName)
        {
            // Only double-quoted values match, so key=value or key='value' pairs are ignored.
            Regex regAttr = new Regex(@"(?<key>\w+)\s*=\s*(?<value>""[^""]*"")", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match matchAttr in regAttr.Matches(tag))
            {
                // Keys compare case-insensitively and the first matching key wins. For type="Hot"
                // count="10", asking for count returns 10 and asking for type returns hot,
                // lowercased with the quotes stripped.
                if (matchAttr.Groups["key"].ToString().Trim().ToLower() == tagName.ToLower())
                {
                    return matchAttr.Groups["value"].ToString().ToLower().Replace("\"","");
                }
            }
            // A missing attribute yields null, which the callers replace with their defaults.
            return null;
        }
    }
}
