/*
 * Generates static HTML files for a CMS from template files and database rows. Each builder reads
 * a template from disk and passes it through Global.Analysis, the {SPM.Nav} breadcrumb replacement
 * and the Loop tag analysers. It then applies the page-specific pass: ContentPage.Analysis for
 * articles, List.ListPage for list pages. Output goes under sites/{sitedir}/Article/{classdir},
 * where sitedir comes from AppSettings, and paths are mapped from the current HttpContext, so
 * every builder needs a live request. Content pages use two passes over the same rows, storing
 * every file name before any page is rendered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Configuration;
using System.Text.RegularExpressions;
using WelvaVan.CMS.SqlServerTask;
using System.Data;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using log4net;


namespace WelvaVan.CMS.Template
{
    public class Engine
    {
        /// <summary>
        /// Selects articles added on or after since and renders one page per article whose column
        /// exists. Returns true only when at least one page was rendered and no article failed to
        /// render or write.
        /// </summary>
        public static bool BuildContentHtml(DateTime since, int count)
        {
            ILog log = LogManager.GetLogger("loginfo");
            bool r = false;
            bool failed = false;
            //计算生成了多少文章，防止生成过程中数据库增加了新的
            st_article article = new st_article();
            // since is concatenated through DateTime.ToString, so the where clause uses the server
            // culture's date format.
            string where = " addtime>='" + since + "'";
            DataSet ds = article.GetList(where);
            int articleCount = ds.Tables[0].Rows.Count;
            if (articleCount > count)
            {
               articleCount = count;
            }
            st_class cls = new st_class();
            DataSet classDs = null;
            string sitedir = ConfigurationSettings.AppSettings["sitedir"].ToString();
            try
            {
                //先写入各篇的文件名，生成时上一篇/下一篇才能链接到
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    // Articles whose column is not found get no stored file name here and are
                    // skipped again in the second pass.
                    classDs = cls.GetListByID(item["classid"].ToString());
                    if (classDs.Tables[0].Rows.Count > 0)
                    {
                        article.UpdateFileName(item["id"].ToString(), ContentFileName(item, classDs, sitedir));
                    }
                }
                // Columns are looked up again for each row, because the first pass keeps none of
                // its lookups.
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    try
                    {
                        log.Info("classid " + item["classid"].ToString());
                        log.Info("id " + item["id"].ToString());
                        classDs = cls.GetListByID(item["classid"].ToString());
                        if (classDs.Tables[0].Rows.Count > 0)
                        {
                            //根据ID得到文章所属的栏目，读取栏目的模版 
                            string pagename = classDs.Tables[0].Rows[0]["contentpagetemplate"].ToString();
                            // {SiteDir} in a column's template path is replaced with the
                            // configured site directory, so a column record can point into the
                            // current site's template folder.
                            pagename = pagename.Replace("{SiteDir}", sitedir);
                            string templatePath = HttpContext.Current.Request.PhysicalApplicationPath + "/" + pagename;
                            string html = MyFile.ReadFile(templatePath);
                            string pagerule = "{id}.html";
                            // Recomputes exactly the name stored in the first pass, so the written
                            // file matches the link other pages were given.
                            string filename = ContentFileName(item, classDs, sitedir);
                            string articleDir = SysConfig.BasePath + "/sites/" + sitedir + "/Article/";
                            // fileDir is the file name up to its last slash, for example
                            // sites/main/Article/news for sites/main/Article/news/42.html.
                            string fileDir = filename.Substring(0, filename.LastIndexOf("/"));
                            //生成路径不存在，则创建文件
                            string physicalDir = System.Web.HttpContext.Current.Server.MapPath("../" + fileDir);
                            MyFile.CreateDirectory(physicalDir);
                            // Global tags are replaced first and the article-specific ContentPage
                            // pass runs last, after nav, article loops, friend links and column
                            // lists.
                            html = Global.Analysis(html);
                            html = html.Replace("{SPM.Nav}", GetClass(articleDir, item["classid"].ToString()));
                            html = Loop.Analysis_Article(html, "", 1, 1);
                            html = Loop.Analysis_FriendLink(html, "");
                            html = Loop.Analysis_Column(html, item["classid"].ToString(), articleDir);
                            string htmltxt = ContentPage.Analysis(item, html, fileDir, pagerule);
                            // A failed write marks the run as failed, but r is still set, so the
                            // method returns false.
                            if (!MyFile.WriteFile(HttpContext.Current.Server.MapPath("../" + filename), htmltxt))
                            {
                                failed = true;
                            }
                            r = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        //一篇生成失败时记下，接着生成其余各篇
                        log.Info("BuildContentHtml " + ex.Message);
                        failed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only first-pass errors reach this catch, because the second pass catches each
                // article itself; r is then still false.
                log.Info("BuildContentHtml " + ex.Message);
            }

            // Example: three articles, two written and one throwing, gives r true and failed true,
            // so false; a since matching no rows also gives false.
            return r && !failed;
        }

        /// <summary>
        /// 按栏目的内容页生成规则得到文章的文件名
        /// </summary>
        private static string ContentFileName(DataRow item, DataSet classDs, string sitedir)
        {
            //模版生成规则
            string rule = classDs.Tables[0].Rows[0]["contentpageformat"].ToString();
            //替换规则中的{yyyy}等内容；
            rule = rule.Replace("{yyyy}", Convert.ToDateTime(item["addtime"].ToString()).Year.ToString());
            // Month and day are not zero-padded, so month 5 becomes "5", not "05".
            rule = rule.Replace("{MM}", Convert.ToDateTime(item["addtime"].ToString()).Month.ToString());
            rule = rule.Replace("{dd}", Convert.ToDateTime(item["addtime"].ToString()).Day.ToString());
            // Only the exact token {ID} is replaced; Replace is case-sensitive.
            rule = rule.Replace("{ID}", item["id"].ToString());
            // Example: rule "{ID}", id 42, classdir "news" and sitedir "main" give
            // "sites/main/Article/news/42.html".
            return "sites/" + sitedir + "/Article/" + classDs.Tables[0].Rows[0]["classdir"].ToString() + "/" + rule + ".html";
        }

        public static bool BuildContentHtml(string classid)
        {
            bool r = false;
            st_article article = new st_article();
            string ThemeStyle = ConfigurationSettings.AppSettings["ThemeStyle"].ToString();
            string content = HttpContext.Current.Request.PhysicalApplicationPath + "/websites/" + ThemeStyle + "/article/templates/content.html";
            DataSet ds = article.GetList("classid=" + SqlString(classid));
            return r;

        }

        /// <summary>
        /// Renders the list pages of one column, writing at most htmlcount of them. Returns true
        /// once the page loop finishes without an exception.
        /// </summary>
        public static bool BuildListHtml(string classid, int htmlcount)
        {
            ILog log = LogManager.GetLogger("loginfo");
            bool r = false;
            st_class cls = new st_class();
            st_article article = new st_article();
            DataSet ds = cls.GetList("classid=" + SqlString(classid));
            DataRow dr = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];
            }
            string sitedir = ConfigurationSettings.AppSettings["sitedir"].ToString();
            string pagename = dr["listpagetemplate"].ToString().Replace("{SiteDir}", sitedir);
            string templatePath = HttpContext.Current.Server.MapPath("../" + pagename);
            string classdir = dr["classdir"].ToString();
            // Output names follow this pattern; classid 7, page 2 gives list-7-2.html.
            string listpath = "list-{classid}-{page}.html";
            // listdir is the base path handed to the link builders, while the files themselves are
            // written to the MapPath result below.
            string listdir = SysConfig.BasePath + "/sites/" + sitedir + "/Article/" + classdir + "/";
            string html = MyFile.ReadFile(templatePath);
            html = Global.Analysis(html);
            html = html.Replace("{SPM.Nav}", GetClass(listdir, classid));
            html = Loop.Analysis_Column(html, classid, listdir);
            html = Loop.Analysis_Article(html, "", 1, 1);
            html = Loop.Analysis_FriendLink(html, "");


            //整理完模版内容后生成分页

            //获取栏目下文章数目
            string listhtmlbody = "";
            // Together with pageSize, the column's article count decides how many pages exist.
            int count = article.GetCount(classid);
            //获取每一页调用的文章数目

            int pageSize = GetPageSize(html);

            try
            {
                //计算总页数
                string listRelativeDir = "../sites/" + sitedir + "/Article/" + classdir + "/";
                string listPhysicalDir = HttpContext.Current.Server.MapPath(listRelativeDir);
                //判断生成路径，若不存在，则创建；
                MyFile.CreateDirectory(listPhysicalDir);

                
                int allpage = 0;
                // Rounds up. For example, 45 articles at 20 per page gives 45 % 20 = 5, so 2 + 1 =
                // 3 pages. A pageSize of 0 throws DivideByZeroException, which the catch logs.
                if (count % pageSize == 0)
                {
                    allpage = count / pageSize;
                }
                else
                {
                    allpage = count / pageSize + 1;
                }
                // An empty column still gets one page, list-{classid}-1.html.
                if (allpage == 0)
                {
                    allpage = 1;
                }

                // Example: 3 pages with htmlcount 2 writes pages 1 and 2 only.
                for (int i = 1; i <= allpage; i++)
                {
                    //生成静态页
                    if (i <= htmlcount)
                    {
                        // htmlcount is passed on to List.ListPage together with the page number
                        // and page size.
                        listhtmlbody = replaceList(html, classid, pageSize, i, htmlcount, listdir);
                        if (i == 1)
                        {
                            MyFile.WriteFile(listPhysicalDir + listpath.Replace("{classid}", classid).Replace("{page}",
                                i.ToString()), listhtmlbody);
                        }
                        else
                        {
                            string filename = listpath.Replace("{classid}", classid).Replace("{page}", i.ToString());
                            MyFile.WriteFile(listPhysicalDir + filename, listhtmlbody);
                        }
                    }
                    

                }
                r = true;
            }
            catch (Exception ex)
            {
                log.Info("BuildListHtml" + ex.Message);
            }
            return r;
        }

        /// <summary>
        /// Runs the single-column list build for every column from cls.GetList(""). Each column has
        /// its own try around page generation, but template reading, counting and GetPageSize sit
        /// outside it, so an error there stops the remaining columns. r is never reset, so one
        /// column that completes makes the result true.
        /// </summary>
        public static bool BuildListHtml(int htmlcount)
        {
            ILog log = LogManager.GetLogger("loginfo");
            bool r = false;
            st_class cls = new st_class();
            st_article article = new st_article();
            //获取所有栏目
            DataSet ds1 = cls.GetList("");
            foreach (DataRow dr in ds1.Tables[0].Rows)
            {
                string classid = dr["classid"].ToString();
                string sitedir = ConfigurationSettings.AppSettings["sitedir"].ToString();
                string pagename = "";
                if (dr["listpagetemplate"] != null)
                {
                    // The template path gets the same {SiteDir} replacement as in the
                    // single-column build.
                    pagename = dr["listpagetemplate"].ToString().Replace("{SiteDir}", sitedir);
                }
                else
                {
                    log.Info(dr["classid"].ToString());
                }
                string templatePath = HttpContext.Current.Server.MapPath("../" + pagename);
                string classdir = dr["classdir"].ToString();
                string listpath = "list-{classid}-{page}.html";
                string listdir = SysConfig.BasePath + "/sites/" + sitedir + "/Article/" + classdir + "/";
                string html = MyFile.ReadFile(templatePath);

                #region 时间记录
                // t1 to t2 times the global tag passes; t3 to t4 times each ListPage call. Both
                // are written to the log.
                DateTime t1 = System.DateTime.Now;
                #endregion
                html = Global.Analysis(html);
                html = html.Replace("{SPM.Nav}", GetClass(listdir, classid));
                html = Loop.Analysis_Column(html, classid, listdir);
                html = Loop.Analysis_Article(html, "", 1, 1);
                html = Loop.Analysis_FriendLink(html, "");
                #region 时间记录
                DateTime t2 = System.DateTime.Now;
                log.Info("置换全局标签的时间" + System.Convert.ToString(t2 - t1));
                #endregion
                //整理完模版内容后生成分页
                log.Info("classid " + dr["classid"].ToString());
                //获取栏目下文章数目
                string listhtmlbody = "";
                int count = article.GetCount(classid);
                //获取每一页调用的文章数目

                int pageSize = GetPageSize(html);

                try
                {
                    //计算总页数
                    string listRelativeDir = "../sites/" + sitedir + "/Article/" + classdir + "/";
                    string listPhysicalDir = HttpContext.Current.Server.MapPath(listRelativeDir);
                    //判断生成路径，若不存在，则创建；
                    MyFile.CreateDirectory(listPhysicalDir);


                    int allpage = 0;
                    if (count % pageSize == 0)
                    {
                        allpage = count / pageSize;
                    }
                    else
                    {
                        allpage = count / pageSize + 1;
                    }
                    if (allpage == 0)
                    {
                        allpage = 1;
                    }

                    for (int i = 1; i <= allpage; i++)
                    {
                        //生成静态页
                        if (i <= htmlcount)
                        {
                            #region 时间记录
                            DateTime t3 = System.DateTime.Now;
                            #endregion
                            // Calls List.ListPage directly; replaceList would give the same
                            // result.
                            listhtmlbody = List.ListPage(html, classid, pageSize, i, htmlcount, listdir);
                            #region 时间记录
                            DateTime t4 = System.DateTime.Now;
                            log.Info("置换分页标签的时间" + System.Convert.ToString(t4 - t3));
                            #endregion
                            if (i == 1)
                            {
                                MyFile.WriteFile(listPhysicalDir + listpath.Replace("{classid}", classid).Replace("{page}", i.ToString()), listhtmlbody);
                            }
                            else
                            {
                                string filename = listpath.Replace("{classid}", classid).Replace("{page}", i.ToString());
                                MyFile.WriteFile(listPhysicalDir + filename, listhtmlbody);
                            }
                        }
                    }
                    r = true;
                }
                catch (Exception ex)
                {
                    log.Info("BuildListHtml" + ex.Message);
                }
            }
            return r;
        }

        /// <summary>
        /// 将值作为SQL字符串常量
        /// </summary>
        private static string SqlString(string value)
        {
            // Quotes a value as a SQL string literal by doubling single quotes, so O'Brien becomes
            // 'O''Brien' and null becomes ''.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// 展示每页内容数目
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static int GetPageSize(string content)
        {
            //匹配出是否含有fm:page标签
            Regex r = new Regex(@"(\{fm:page\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/fm:page\})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Matches {fm:page ...}...{/fm:page} blocks; for {fm:page count="10"}...{/fm:page},
            // the attributes group is count="10", which is handed to Loop.TagVal.
            string s = "";
            // With no fm:page tag in the template, the page size is 20.
            string countText = "20";
            // With several tags, the last one decides; a tag whose TagVal gives null for count
            // sets the size back to 20.
            foreach (Match match in r.Matches(content))
            {
                //获取属性
                s = match.Groups["attributes"].ToString();

                //获取count显示条数
                countText = Loop.TagVal(s, "count");
                if (countText == null)
                {
                    countText = "20";
                }
            }
            // int.Parse throws FormatException on a non-numeric count.
            return int.Parse(countText);
        }
        /// <summary>
        /// 首页静态处理
        /// </summary>
        /// <returns></returns>
        public static string  replaceIndex(string content)
        {
            //替换全局变量标签
            content = Global.Analysis(content);
            // The home page passes "0" as the column id, the same value GetClass treats as having
            // no column trail.
            content = Loop.Analysis_Column(content, "0");
            //替换文章列表页
            content = Loop.Analysis_Article(content, "", 1, 1);
            // Only the home page pipeline runs Loop.flash.
            content = Loop.flash(content);
            content = Loop.Analysis_FriendLink(content, "");
            return content;
        }

        /// <summary>
        /// Wraps List.ListPage for one page; count here is the page size.
        /// </summary>
        public static string replaceList(string content, string classid, int count, int page, int htmlcount, string listdir)
        {
            //替换分页列表标签
            content = List.ListPage(content, classid, count, page, htmlcount, listdir);

            return content;
        }

        public static string replaceContent(string content, string id, string cid)
        {
            //替换全局变量标签
            content = Global.Analysis(content);
            //替换栏目列表调用标签
            content = Loop.Analysis_Column(content, "0");
            // Replaces a different nav tag than the static builders' {SPM.Nav}, using the
            // breadcrumb that links to list.aspx instead of static list files.
            content = content.Replace("{#flycms:website.nav#}", GetClass(cid));
            //替换文章列表标签
            content = Loop.Analysis_Article(content, cid, 1, 1);
            //替换友情链接
            content = Loop.Analysis_FriendLink(content, "");
            //替换内容页标签
            content = ContentPage.Analysis(id, content, "", "");
            // ContentPage.Analysis is given the id string and empty directory and rule, instead of
            // the row, fileDir and rule used by BuildContentHtml.
            return content;
        }




        /// <summary>
        /// Builds a breadcrumb with a home link plus column links to list.aspx, each segment
        /// followed by "&gt;". For id "0" or an unknown id, only the home link is returned.
        /// </summary>
        public static string GetClass(string id)
        {
            StringBuilder s = new StringBuilder();
            s.Append("<a href='");
            s.Append(SysConfig.BasePath + "/index.html");
            s.Append("' title='");
            s.Append("首页");
            s.Append("'>");
            s.Append("首页");
            s.Append("</a>");
            s.Append(">");
            if (id != "0")
            {
                st_class st = new st_class();
                DataSet ds = st.GetListByID(id);
                string parentpath = "";
                int rowCount = ds.Tables[0].Rows.Count;
                DataSet parentDs = null;
                DataRow dr = null;
                DataRow parentRow = null;
                if (rowCount > 0)
                {
                    dr = ds.Tables[0].Rows[0];
                    parentpath = dr["parentpath"].ToString();

                    // parentpath is split on commas. Example: "0,3,7" has Length 3, so the loop
                    // below runs for i = 1 only and links column 3; the first and last entries get
                    // no link.
                    string[] parentIds = parentpath.Split(',');

                    if (parentIds.Length > 1)
                    {
                        for (int i = 1; i < parentIds.Length - 1; i++)
                        {
                            // Each listed parent must exist, since Rows[0] throws
                            // IndexOutOfRangeException on an empty result.
                            parentDs = st.GetListByID(parentIds[i]);
                            parentRow = parentDs.Tables[0].Rows[0];
                            s.Append("<a href='");
                            s.Append(SysConfig.BasePath + "/list.aspx?classid=" + parentRow["classid"].ToString());
                            s.Append("' title='");
                            s.Append(parentRow["classname"].ToString());
                            s.Append("'>");
                            s.Append(parentRow["classname"].ToString());
                            s.Append("</a>");
                            s.Append(">");
                        }
                    }
                    else
                    {
                        // A parentpath with no comma links the column itself.
                        s.Append("<a href='");
                        s.Append(SysConfig.BasePath + "/list.aspx?classid=" + dr["classid"].ToString());
                        s.Append("' title='");
                        s.Append(dr["classname"].ToString());
                        s.Append("'>");
                        s.Append(dr["classname"].ToString());
                        s.Append("</a>");
                        s.Append(">");
                    }
                }
                else
                {

                }
            }
            return s.ToString();
        }

        /// <summary>
        /// Same breadcrumb, but the links point to each column's first static list page instead of
        /// list.aspx.
        /// </summary>
        public static string GetClass(string listdir,string id)
        {
            StringBuilder s = new StringBuilder();
            s.Append("<a href='");
            s.Append(SysConfig.BasePath + "/index.html");
            s.Append("' title='");
            s.Append("首页");
            s.Append("'>");
            s.Append("首页");
            s.Append("</a>");
            s.Append(">");
            if (id != "0")
            {
                st_class st = new st_class();
                DataSet ds = st.GetListByID(id);
                string parentpath = "";
                int rowCount = ds.Tables[0].Rows.Count;
                DataSet parentDs = null;
                DataRow dr = null;
                DataRow parentRow = null;
                if (rowCount > 0)
                {
                    dr = ds.Tables[0].Rows[0];
                    parentpath = dr["parentpath"].ToString();

                    string[] parentIds = parentpath.Split(',');

                    if (parentIds.Length > 1)
                    {
                        for (int i = 1; i < parentIds.Length - 1; i++)
                        {
                            parentDs = st.GetListByID(parentIds[i]);
                            parentRow = parentDs.Tables[0].Rows[0];
                            s.Append("<a href='");
                            // IndexOf + 9 keeps listdir up to and including "/Article/" (9
                            // characters). Example: "/cms/sites/main/Article/news/" with parent
                            // classdir "sport" and classid 3 gives
                            // "/cms/sites/main/Article/sport/list-3-1.html".
                            s.Append(listdir.Substring(0, listdir.IndexOf("/Article/") + 9) + parentRow["classdir"].ToString() + "/" + "list-{classid}-{page}.html".Replace("{classid}", parentRow["classid"].ToString()).Replace("{page}", "1"));
                            s.Append("' title='");
                            s.Append(parentRow["classname"].ToString());
                            s.Append("'>");
                            s.Append(parentRow["classname"].ToString());
                            s.Append("</a>");
                            s.Append(">");
                        }
                    }
                    else
                    {
                        s.Append("<a href='");
                        // The single-entry case links the column's own page 1, built the same way
                        // from its classdir and classid.
                        s.Append(listdir.Substring(0, listdir.IndexOf("/Article/") + 9) + dr["classdir"].ToString() + "/" + "list-{classid}-{page}.html".Replace("{classid}", dr["classid"].ToString()).Replace("{page}", "1"));
                        s.Append("' title='");
                        s.Append(dr["classname"].ToString());
                        s.Append("'>");
                        s.Append(dr["classname"].ToString());
                        s.Append("</a>");
                        s.Append(">");
                    }
                }
                else
                {

                }
            }
            // The result ends with ">", so a page's own title can follow it directly.
            return s.ToString();
        }
    }
}
