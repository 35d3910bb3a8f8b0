/*
 * Tests the template tag parser and the three publishing jobs. Some tests call Loop, Content2,
 * IndexPage and ContentPage directly on strings and on rows they insert. Others open an admin page
 * through an Admin() session, post it back with a button, and then fetch the generated HTML. Tests
 * that need data insert their own articles and columns, mark them with Tag, and delete them in
 * finally; CleanDatabase.Dispose also removes rows above the ids found when the tests began. Tests
 * that set HttpContext.Current put it back to null so it doesn't leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Template;
using Xunit;

using static WelvaVan.CMS.Tests.SiteClient;

namespace WelvaVan.CMS.Tests
{
    /// <summary>
    /// Loop's tag rules by direct calls, and the three publishing jobs (home page, list pages, article pages)
    /// run from their admin pages on the running site, on rows made here through the data layer.
    /// </summary>
    public class TemplateTests : CleanDatabase
    {
        /// <summary>
        /// Eight hex characters of a new GUID, made once per run. Titles, directories and file
        /// names carry it so that Contains and the regexes match only this run's rows and never
        /// leftovers with similar titles.
        /// </summary>
        static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Callers use the returned value as the article id: they delete by it and build URLs from
        /// it. The image path files/&lt;title&gt;.jpg is what the home page test later expects as
        /// /files/index-&lt;Tag&gt;.jpg, and a nonzero flash puts the article in the slide show.
        /// </summary>
        static int AddArticle(int classid, string title, int flash = 0, string content = "")
        {
            return new st_article().Add(new mt_article { Title = title, ClassID = classid, Flash = flash, Content = content, ImgFile = "files/" + title + ".jpg", IsCheck = 1 });
        }

        /// <summary>
        /// ClassID is read after Insert, so Insert must fill it in on cls. ContentPageFormat "{ID}"
        /// makes article pages &lt;dir&gt;/&lt;id&gt;.html, as the content test asserts, and the
        /// templates keep the {SiteDir} placeholder.
        /// </summary>
        static int AddColumn(string dir)
        {
            var cls = new mt_class { ChannelID = 1, ClassName = "栏目" + dir, ClassDir = dir, ListPageTemplate = "sites/{SiteDir}/templates/list.html", ContentPageTemplate = "sites/{SiteDir}/templates/content.html", ContentPageFormat = "{ID}" };
            new st_class().Insert(cls);
            return cls.ClassID;
        }

        [Fact]
        public void TagValReadsQuotedAndUnquotedValuesByAnyCaseOfName()
        {
            // The attributes mix an unquoted value, a single-quoted one and a double-quoted one,
            // with names in other cases than the lookups. A name that isn't there gives null, not
            // an empty string.
            string attributes = "ClassID=3 Count='10' Orders=\"new\" file=\"Head.html\"";
            Assert.Equal("3", Loop.TagVal(attributes, "classid"));
            Assert.Equal("10", Loop.TagVal(attributes, "count"));
            Assert.Equal("new", Loop.TagVal(attributes, "Orders"));
            Assert.Equal("Head.html", Loop.TagVal(attributes, "FILE"));
            Assert.Null(Loop.TagVal(attributes, "SpecialID"));
        }

        [Fact]
        public void ReplaceTitleLenCutsTitleWithLenAndLeavesPlainTitle()
        {
            // With title "abcdefgh", len=4 gives "abcd" and len="20" gives the whole title because
            // it is longer. A plain {title} with no len is left as it is.
            Assert.Equal("abcd|{title}|abcdefgh", Loop.ReplaceTitleLen(new StringBuilder("{title len=4}|{title}|{title len=\"20\"}"), "abcdefgh").ToString());
        }

        [Fact]
        public void ArticleBlockRepeatsPerRowAndLeavesTagsOutsideIt()
        {
            var article = new st_article();
            // A random class id from 900000 to 989999 keeps these rows apart from real columns. No
            // t_class row is made for it, because Analysis_Article is only given the ClassID.
            int cid = 900000 + new Random().Next(90000);
            int older = AddArticle(cid, "loop-older-" + Tag), newer = AddArticle(cid, "loop-newer-" + Tag);
            try
            {
                // The template also holds {title} outside the block, a SOLLAZA loop block and
                // {front}. The expected result shows that only the SPM:article block is expanded.
                string html = "<h1>{title}</h1>{SPM:article ClassID=" + cid + " Count=\"5\" Orders=\"new\"}[{id}:{title len=9}]{/SPM:article}{SOLLAZA:loop x}{id}{/SOLLAZA:loop}{front}";
                string result = Loop.Analysis_Article(html, "", 1, 1);
                // Orders="new" puts the later insert first. len=9 cuts "loop-newer-…" to
                // "loop-newe".
                Assert.Equal("<h1>{title}</h1>[" + newer + ":loop-newe][" + older + ":loop-olde]{SOLLAZA:loop x}{id}{/SOLLAZA:loop}{front}", result);
                // cid+1 has no articles, so the block becomes empty, while the {title} outside it
                // stays.
                Assert.Equal("a{title}b", Loop.Analysis_Article("a{SPM:article ClassID=" + (cid + 1) + "}<li>{title}</li>{/SPM:article}{title}b", "", 1, 1));
            }
            finally
            {
                article.Delete(older);
                article.Delete(newer);
            }
        }

        [Fact]
        public void Content2QuotesAndEncodesEachTitle()
        {
            int cid = 900000 + new Random().Next(90000);
            string title = "a<b \"c\" " + Tag;
            int id = AddArticle(cid, title);
            // Sets a current request with a response that writes nowhere, so GetArticle runs as if
            // within a page request.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            try
            {
                string html = Content2.GetArticle(cid, 0, 0, 0, 0, 0, "new", "5", 1, false);
                Assert.Contains("title=\"" + HttpUtility.HtmlAttributeEncode(title) + "\"", html);
                // The title is "a<b \"c\" " (8 characters) plus the 8-character Tag, 16 in all.
                // The span shows the first 15, dropping Tag's last character, HTML-encoded. The
                // title attribute holds all 16, attribute-encoded.
                Assert.Contains(">" + HttpUtility.HtmlEncode(title.Substring(0, 15)) + "</span>", html);
            }
            finally
            {
                HttpContext.Current = null;
                new st_article().Delete(id);
            }
        }

        [Fact]
        public void IndexPageLeavesTheTemplateForAMissingArticleAndTheArticlePagesEncodeTheNeighboursTitle()
        {
            string template = "<h1>{#flycms:content.Title#}</h1>{#flycms:content.next#}";
            // For an id with no article, Analysis returns the template untouched rather than
            // blanking the tags.
            Assert.Equal(template, IndexPage.Analysis("none", template));
            int cid = 900000 + new Random().Next(90000);
            int first = AddArticle(cid, "first-" + Tag), second = AddArticle(cid, "a<b-" + Tag);
            try
            {
                // "next" of the first article is the one inserted after it. The link is unquoted,
                // and the neighbour's "<" comes out as &lt;.
                Assert.Equal("<h1>first-" + Tag + "</h1><a href=ShowArticle.aspx?id=" + second + ">a&lt;b-" + Tag + "</a>", IndexPage.Analysis(first.ToString(), template));
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
                // The article page's {next} tag must encode the neighbour's title the same way.
                Assert.EndsWith(">a&lt;b-" + Tag + "</a>", ContentPage.Analysis(first.ToString(), "{next}", "", ""));
            }
            finally
            {
                HttpContext.Current = null;
                new st_article().Delete(first);
                new st_article().Delete(second);
            }
        }

        [Fact]
        public void BuildIndexPublishesSiteNameColumnsArticlesSlideShowAndLinks()
        {
            var article = new st_article();
            var links = new st_links();
            // Class 1 with flash set, so the article should show both in the home page lists and
            // in the slide show.
            int id = AddArticle(1, "index-" + Tag, 1);
            links.Add(new mt_links { title = "link-" + Tag, url = "http://127.0.0.1/" + Tag, ispass = 1 });
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildIndex.aspx");
                    site.PostBack(null, null, "Button1");
                    string html = site.Get("index.html");
                    // The expected site name is read from the first row of the website table, not
                    // hard-coded.
                    string name = new st_WebSite().GetList("").Tables[0].Rows[0]["site_name"].ToString();
                    Assert.Contains("/index.html\">" + name + "</a></h1>", html);
                    Assert.Contains("<a href=\"/list.aspx?classid=1\">", html);
                    Assert.Contains("showarticle.aspx?id=" + id + "\" target=\"_blank\">index-" + Tag + "</a>", html);
                    Assert.Contains("<img src=\"/files/index-" + Tag + ".jpg\"", html);
                    Assert.Contains("<a href=\"http://127.0.0.1/" + Tag + "\" target=\"_blank\">link-" + Tag + "</a>", html);
                    // Every SPM tag in the home template must have been replaced.
                    Assert.DoesNotContain("{SPM", html);
                }
            }
            finally
            {
                article.Delete(id);
                // links.Add gives no id back, so the link is found again by its tagged title.
                foreach (DataRow row in links.GetList("title='link-" + Tag + "'").Tables[0].Rows) links.Delete(Convert.ToInt32(row["id"]));
            }
        }

        [Fact]
        public void SlideShowHoldsTheFiveNewestFlashArticlesNewestFirst()
        {
            var article = new st_article();
            var ids = new List<int>();
            // Six flash articles, slide-0 (oldest) to slide-5. With five slides, slide-0 must drop
            // out.
            for (int i = 0; i < 6; i++) ids.Add(AddArticle(1, "slide-" + i + "-" + Tag, 1));
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildIndex.aspx");
                    site.PostBack(null, null, "Button1");
                    // Singleline lets "." cross newlines. The lazy match stops at the first
                    // </script> after the spmflash0 div.
                    string slides = Regex.Match(site.Get("index.html"), "<div id=\"spmflash0\".*?</script>", RegexOptions.Singleline).Value;
                    // Captures the single-digit index of each slide in page order.
                    var shown = Regex.Matches(slides, ">slide-(\\d)-" + Tag + "</a>").Cast<Match>().Select(m => m.Groups[1].Value);
                    Assert.Equal(new[] { "5", "4", "3", "2", "1" }, shown);
                }
            }
            finally
            {
                foreach (int id in ids) article.Delete(id);
            }
        }

        [Fact]
        public void BuildListHtmlPublishesPagedListsOfOneColumnAndOfAll()
        {
            var article = new st_article();
            string dir = "l" + Tag;
            int cid = AddColumn(dir);
            var ids = new List<int>();
            // Eleven articles. The assertions below expect 10 on page 1 and 1 on page 2, so the
            // page size is 10 and there are two pages.
            for (int i = 0; i < 11; i++) ids.Add(AddArticle(cid, "list-" + i + "-" + Tag));
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildListHtml.aspx");
                    // Selects the new column in lbClassID and presses btSel, which publishes that
                    // column only.
                    site.PostBack(null, new Dictionary<string, string> { { "lbClassID", cid.ToString() } }, "btSel");
                    Assert.Contains("栏目页生成成功", site.Html);
                    // List pages are named list-<classid>-<page>.html under the column's
                    // directory.
                    string url = "/sites/elravel/Article/" + dir + "/list-" + cid + "-";
                    string page1 = site.Get(url + "1.html"), page2 = site.Get(url + "2.html");
                    Assert.Contains("共 11 篇 第 1/2 页", page1);
                    Assert.Equal(10, Regex.Matches(page1, ">list-\\d+-" + Tag + "</a>").Count);
                    Assert.Contains("<a href=\"" + url + "2.html\">下一页</a>", page1);
                    Assert.Contains("共 11 篇 第 2/2 页", page2);
                    Assert.Single(Regex.Matches(page2, ">list-\\d+-" + Tag + "</a>"));
                    Assert.Contains("<a href=\"" + url + "1.html\">上一页</a>", page2);

                    site.Get("Admin/BuildListHtml.aspx");
                    // btAll publishes every column. The news page, classid 1, must then be served.
                    site.PostBack(null, null, "btAll");
                    Assert.Contains("栏目页全部生成成功", site.Html);
                    site.Get("/sites/elravel/Article/news/list-1-1.html");
                    Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
                }
            }
            finally
            {
                foreach (int id in ids) article.Delete(id);
                new st_class().Delete(cid);
            }
        }

        [Fact]
        public void BuildListHtmlBuildsTheFirstColumnAloneAndRefusesNoChoice()
        {
            int id = AddArticle(1, "first-" + Tag);
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildListHtml.aspx");
                    // Sends lbClassID with no value, so nothing is chosen and the page must answer
                    // with its error message.
                    site.PostBack(null, Fields("lbClassID", null), "btSel");
                    Assert.Contains("请选择一个栏目！", site.Html);
                    site.PostBack(null, null, "btSel"); // the list's first column: 新闻, classid 1
                    Assert.Contains("栏目页生成成功", site.Html);
                    Assert.Contains(">first-" + Tag + "</a>", site.Get("/sites/elravel/Article/news/list-1-1.html"));
                }
            }
            finally
            {
                new st_article().Delete(id);
            }
        }

        [Fact]
        public void NewsSitePublishesItsOwnHomePageAndLeavesTheMainOne()
        {
            int id = AddArticle(1, "newshome-" + Tag);
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildIndex.aspx");
                    site.PostBack(null, null, "Button1");
                    string main = site.Get("index.html");
                    // The news site's own admin page. Its home page is served at news/.
                    site.Get("news/Admin/BuildIndex.aspx");
                    site.PostBack(null, null, "Button1");
                    // The main index.html must be unchanged after the news site's build.
                    Assert.Equal(main, site.Get("index.html"));
                    Assert.Contains("/news/showarticle.aspx?id=" + id + "\">newshome-" + Tag + "</a>", site.Get("news/"));
                }
            }
            finally
            {
                new st_article().Delete(id);
            }
        }

        [Fact]
        public void BuildContentHtmlGoesOnPastAnArticleItCannotPublish()
        {
            string dir = "g" + Tag, template = "broken-" + Tag + ".html";
            string templatePath = Path.Combine(AdminContentTests.WebRoot(), "sites", "elravel", "templates", template);
            // The article block's ClassID is "news", not a number. Any article of a column using
            // this template then fails to publish.
            File.WriteAllText(templatePath, "{SPM:article ClassID=news}{/SPM:article}");
            int good = AddColumn(dir), broken = AddColumn("b" + Tag);
            // Only the broken column is pointed at the bad template; the good one keeps
            // content.html.
            SiteClient.Sql("update t_class set ContentPageTemplate=@p0 where ClassID=@p1", "sites/{SiteDir}/templates/" + template, broken);
            int id = AddArticle(good, "good-" + Tag);
            AddArticle(broken, "broken-" + Tag); // the newer article is published first
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildContentHtml.aspx");
                    // btbuildDate publishes recent articles. The good article's page must exist
                    // even though the broken one was tried first.
                    site.PostBack(null, null, "btbuildDate");
                    Assert.Contains(">good-" + Tag + "</h1>", site.Get("/sites/elravel/Article/" + dir + "/" + id + ".html"));
                }
            }
            finally
            {
                // Only the template file is removed here. The columns and articles go in
                // CleanDatabase.Dispose, which deletes rows above the ids present when the tests
                // started.
                File.Delete(templatePath);
            }
        }

        [Fact]
        public void BuildContentHtmlPublishesArticlesSinceDateWithNavAndNeighbours()
        {
            var article = new st_article();
            string dir = "c" + Tag;
            int cid = AddColumn(dir);
            int first = AddArticle(cid, "first-" + Tag, 0, "<p>body-" + Tag + "</p>"), second = AddArticle(cid, "second-" + Tag);
            try
            {
                using (var site = Admin())
                {
                    site.Get("Admin/BuildContentHtml.aspx");
                    site.PostBack(null, null, "btbuildDate");
                    // Publishing writes each page's relative path back into the article's filename
                    // column.
                    string file1 = article.GetList("id=" + first).Tables[0].Rows[0]["filename"].ToString();
                    string file2 = article.GetList("id=" + second).Tables[0].Rows[0]["filename"].ToString();
                    Assert.Equal("sites/elravel/Article/" + dir + "/" + first + ".html", file1);
                    string page1 = site.Get("/" + file1), page2 = site.Get("/" + file2);
                    Assert.Contains("<p>body-" + Tag + "</p>", page1);
                    // The nav starts with a link to the home page and then links the column to its
                    // first list page.
                    Assert.Contains("<a href='/index.html' title='首页'>首页</a>", page1);
                    Assert.Contains("<a href='/sites/elravel/Article/" + dir + "/list-" + cid + "-1.html' title='栏目" + dir + "'>", page1);
                    // Each page links to its neighbour with an unquoted href: the first to the
                    // second and the second to the first.
                    Assert.Contains("<a href=/" + file2 + ">second-" + Tag + "</a>", page1);
                    Assert.Contains("<a href=/" + file1 + ">first-" + Tag + "</a>", page2);
                }
            }
            finally
            {
                article.Delete(first);
                article.Delete(second);
                new st_class().Delete(cid);
            }
        }
    }
}
