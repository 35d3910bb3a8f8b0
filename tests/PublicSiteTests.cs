/*
 * Drives the public site's pages over HTTP, one job per test. Each test writes its columns,
 * articles, specials, photos, guestbook rows or polls straight into the database with Sql, fetches
 * pages through SiteClient and checks the returned HTML. Titles carry a per-test random tag. Main
 * and PagerTarget narrow a page to its main list or to the pager's postback target, so side lists
 * and other links don't sway the assertions. Paging by postback keeps one SiteClient, whose
 * cookies and last page's form carry the state to the next request.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

using static WelvaVan.CMS.Tests.SiteClient;

namespace WelvaVan.CMS.Tests
{
    /// <summary>The public site's jobs, run over HTTP against the started site (env CMS_URL) on rows made in its database (env CMS_SQL).</summary>
    public class PublicSiteTests : CleanDatabase
    {
        /// <summary>
        /// A new instance per test gives each test a tag of "T" plus 10 hex digits.
        /// </summary>
        readonly string tag = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Picks the next ClassID as the current maximum plus 1, which is 1 on an empty table, and
        /// inserts it explicitly. "{id}" in parentPath is replaced by that id: under parent 7,
        /// "0,7,{id}," becomes "0,7,8,".
        /// </summary>
        static int Column(string name, int parent, string parentPath)
        {
            int id = Convert.ToInt32(Sql("select isnull(max(ClassID),0)+1 from t_class"));
            Sql("insert into t_class (ClassID, ChannelID, ClassName, ParentID, ParentPath) values (@p0, 1, @p1, @p2, @p3)",
                id, name, parent, parentPath.Replace("{id}", id.ToString()));
            return id;
        }

        /// <summary>
        /// Sets ischeck to 1 and returns the new identity. specialid defaults to 0 and content to
        /// empty.
        /// </summary>
        static int Article(string title, int classid, int specialid = 0, string content = "")
        {
            return Convert.ToInt32(Sql("insert into t_article (title, classid, specialid, content, ischeck) values (@p0, @p1, @p2, @p3, 1); select @@IDENTITY",
                title, classid, specialid, content));
        }

        /// <summary>The page's main list (the first &lt;ul&gt;), without the side lists of latest articles.</summary>
        static string Main(string html)
        {
            // The non-greedy, Singleline pattern takes the text between the first <ul> and the
            // next </ul>, across line breaks. It gives an empty string when there is no list.
            return Regex.Match(html, "<ul>(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>The postback target of the pager's link to page 2.</summary>
        static string PagerTarget(string html)
        {
            // Entities are decoded first, so quotes written as entities still match. The result is
            // the first argument of a __doPostBack call whose second argument is '2', or empty
            // when there is none.
            return Regex.Match(WebUtility.HtmlDecode(html), @"__doPostBack\('([^']+)','2'\)").Groups[1].Value;
        }

        static string Get(string page)
        {
            // Each call uses a fresh client, so no cookies or form state carry over between calls
            // made through this helper.
            using (var site = new SiteClient()) return site.Get(page);
        }

        [Fact]
        public void ColumnListShowsDescendantArticlesPagedWithBreadcrumb()
        {
            int parent = Column(tag + "P", 0, "0");
            int child = Column(tag + "C", parent, "0," + parent + ",{id},");
            int grandchild = Column(tag + "G", child, "0," + parent + "," + child + ",{id},");
            // This top column's path segment is the parent's id followed by a 1. It shares a
            // prefix with the parent's id without lying under the parent.
            int other = Column(tag + "U", 0, "0," + parent + "1,{id},");
            // The grandchild's article is inserted first and the twenty child articles after it.
            // That makes it the oldest of 21 articles in the parent's tree, and the assertions
            // expect it alone on page 2.
            Article(tag + "oldest", grandchild);
            for (int i = 1; i <= 20; i++) Article(tag + "n" + i, child);
            Article(tag + "other", other);

            string page1 = Get("list.aspx?classid=" + parent);
            // The trailing "<" pins the end of the title, so n2 or n20 can't be matched by a
            // longer title that starts the same way.
            Assert.Contains(tag + "n20<", Main(page1));
            Assert.DoesNotContain(tag + "oldest", Main(page1));
            Assert.DoesNotContain(tag + "other", Main(page1)); // parent path ",71," is not under column 7
            Assert.Contains("总页数：<b>2</b>", page1);
            Assert.Contains("title='" + tag + "P'", Get("list.aspx?classid=" + child)); // breadcrumb: home > parent > column
            // page=2 in the query string selects the second page directly, without a postback.
            string page2 = Main(Get("list.aspx?classid=" + parent + "&page=2"));
            Assert.Contains(tag + "oldest", page2);
            Assert.DoesNotContain(tag + "n20<", page2);
        }

        [Fact]
        public void HomePageBeforePublishingShowsEachSitesHeadAndNewestArticles()
        {
            int column = Column(tag + "HC", 0, "0");
            int first = Article(tag + "one", 1), second = Article(tag + "two", column);
            // The root home page and news/index.aspx are checked the same way. Only the root head
            // links to SpecialList2.aspx.
            foreach (string page in new[] { "index.aspx", "news/index.aspx" })
            {
                string home = Get(page);
                Assert.Equal(page == "index.aspx", home.Contains("SpecialList2.aspx")); // the head of sites/elravel or of sites/news
                Assert.Contains("showarticle.aspx?id=" + first + "'>" + tag + "one<", home);
                Assert.Contains("showarticle.aspx?id=" + second + "'>" + tag + "two<", home);
            }
        }

        [Fact]
        public void ArticlePageShowsContentAndCountsEachVisit()
        {
            // The content is stored HTML-encoded, and the page must emit the decoded markup, so
            // the raw <b> tag appears.
            int id = Article(tag, 1, 0, WebUtility.HtmlEncode("<b>" + tag + " bold</b>"));
            Assert.Contains("<b>" + tag + " bold</b>", Get("showarticle.aspx?id=" + id));
            // The row is inserted without totalviews, and the two requests must leave it at 2.
            Get("showarticle.aspx?id=" + id);
            Assert.Equal(2, Convert.ToInt32(Sql("select totalviews from t_article where id=@p0", id)));
        }

        [Fact]
        public void ArticlePagesOfAMissingArticleShowTheSiteWithoutIt()
        {
            // A zero id and a missing id, on the root site and under news/, must still render the
            // page, recognised by its side-list heading.
            foreach (string page in new[] { "showarticle.aspx?id=0", "showarticle.aspx", "news/showarticle.aspx?id=0", "news/showarticle.aspx" })
                Assert.Contains("最新文章", Get(page));
        }

        [Fact]
        public void TemplatePagesShowTheirTemplateOnAPostBack()
        {
            // Each page is loaded first so PostBack has a form to resend. An empty event target
            // posts that form back without naming any control.
            foreach (string page in new[] { "showarticle.aspx?id=" + Article(tag, 1), "ShowNewsletter.aspx?title=" + tag, "showboard.aspx" })
                using (var site = new SiteClient())
                {
                    site.Get(page);
                    Assert.Contains("index.html", site.PostBack(null, null, null, ""));
                }
        }

        [Fact]
        public void SearchFindsATitleWordAndSaysWhenNothingIsFound()
        {
            Article("news " + tag + " today", 1);
            // The keyword goes in the query string. The record total reads 1 for the tag and 0 for
            // the tag plus "X".
            string found = Get("search.aspx?txtkeyword=" + tag);
            Assert.Contains("news " + tag + " today", found);
            Assert.Contains("记录总数：<b>1</b>", found);
            Assert.Contains("记录总数：<b>0</b>", Get("search.aspx?txtkeyword=" + tag + "X"));
        }

        static int Special(string name)
        {
            // Every special here gets SpecialDir 'zt'; the new identity is returned.
            return Convert.ToInt32(Sql("insert into T_Special (SpecialName, SpecialDir) values (@p0, 'zt'); select @@IDENTITY", name));
        }

        [Fact]
        public void SpecialPagesListTheSpecialsArticles()
        {
            int sid = Special(tag + "S");
            // Adds 21 articles, a1 to a21, in column 1 under the special. Newest first, page 1
            // reaches a2 and page 2 holds only a1.
            for (int i = 1; i <= 21; i++) Article(tag + "a" + i, 1, sid);

            using (var site = new SiteClient())
            {
                string special = site.Get("Special.aspx?specialid=" + sid);
                Assert.Contains(tag + "S", special);
                Assert.Contains(tag + "a21<", Main(special));
                // The "<" is needed because "a1" alone would also match a10 to a19 on page 1.
                Assert.DoesNotContain(tag + "a1<", Main(special));
                // Posts the page's form with the pager link's target and argument "2", as a
                // browser running __doPostBack would.
                special = site.PostBack(null, null, null, PagerTarget(special), "2");
                Assert.Contains(tag + "a1<", Main(special));
                Assert.DoesNotContain(tag + "a2<", Main(special));
            }

            string list = Get("SpecialList2.aspx");
            Assert.Contains(tag + "S", list);
            // Cuts the list down to the block from the special's name to the first 更多 after it.
            list = list.Substring(list.IndexOf(tag + "S"));
            list = list.Substring(0, list.IndexOf("更多"));
            // Within that block a19 shows and a18 doesn't, so the block stops after the newest few
            // articles.
            Assert.Contains(tag + "a19<", list);
            Assert.DoesNotContain(tag + "a18<", list);

            using (var site = new SiteClient())
            {
                // article.aspx pages the same special: page 1 reaches a2 but not a1, and page 2
                // holds only a1.
                string paged = site.Get("article.aspx?specialid=" + sid);
                Assert.Contains(tag + "a2<", Main(paged));
                Assert.DoesNotContain(tag + "a1<", Main(paged));
                paged = site.PostBack(null, null, null, PagerTarget(paged), "2");
                Assert.Contains(tag + "a1<", Main(paged));
                Assert.DoesNotContain(tag + "a2<", Main(paged));
            }
        }

        [Fact]
        public void PhotoAlbumsOfAColumnAndTheirPhotosOnePerPage()
        {
            int column = Column(tag + "PC", 0, "0");
            // Two photos give the one-per-page views exactly two pages.
            int album = Convert.ToInt32(Sql("insert into t_photoAlbums (Title, ClassID, filepath, fname) values (@p0, @p1, 'files/1/1/', 'a.jpg'); select @@IDENTITY", tag + "album", column));
            Sql("insert into t_photo (albumsid, title, filepath, fname) values (@p0, @p1, 'files/1/1/', 'p1.jpg')", album, tag + "first");
            Sql("insert into t_photo (albumsid, title, filepath, fname) values (@p0, @p1, 'files/1/1/', 'p2.jpg')", album, tag + "second");

            Assert.Contains(tag + "album", Get("PhotoAlbums.aspx?classid=" + column));
            // Both pages show one photo per page with the later insert first: "second" on page 1,
            // "first" after the pager postback.
            foreach (string page in new[] { "photolist.aspx?albumsid=", "ShowPhoto.aspx?id=" })
                using (var site = new SiteClient())
                {
                    string html = site.Get(page + album);
                    Assert.Contains(tag + "second", html);
                    Assert.DoesNotContain(tag + "first", html);
                    html = site.PostBack(null, null, null, PagerTarget(html), "2");
                    Assert.Contains(tag + "first", html);
                    Assert.DoesNotContain(tag + "second", html);
                }
        }

        [Fact]
        public void NewsletterListLinksToTheNewsletterPage()
        {
            int column = Column(tag + "NC", 0, "0");
            // The title mixes a space, non-ASCII text and a percent sign. The link therefore only
            // works if the list page encodes it.
            Article(tag + " 快讯 100%", column);
            string list = Get("NewsletterList.aspx?classid=" + column);
            // The href is HTML-decoded, and its leading slash is trimmed so it resolves against
            // the base address instead of replacing its path.
            string link = WebUtility.HtmlDecode(Regex.Match(list, "href='([^']*ShowNewsletter.aspx[^']*)'").Groups[1].Value);
            Assert.Contains(tag + " 快讯 100%", Get(link.TrimStart('/')));
        }

        [Fact]
        public void GuestbookShowsApprovedMessagesAndStoresAPostWithTheRightCaptcha()
        {
            // The page shows the message with qx 1 and hides the one with qx 0; the test also
            // expects a new post to be stored with qx 0.
            Sql("insert into book (qx, liuyantitle, liuyangcontent) values (1, @p0, 'x')", tag + "approved");
            Sql("insert into book (qx, liuyantitle, liuyangcontent) values (0, @p0, 'x')", tag + "waiting");
            string code;
            // A plain HttpClient with one cookie container keeps a single session across the page,
            // the captcha image and the posts.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer() };
            using (var http = new HttpClient(handler) { BaseAddress = SiteClient.Root })
            {
                string page = http.GetStringAsync("book.aspx").Result;
                Assert.Contains(tag + "approved", page);
                Assert.DoesNotContain(tag + "waiting", page);
                // before the captcha image is asked for, the session holds no code
                var early = SiteClient.FormOf(page);
                early["TextBox1"] = tag + "early"; early["TextBox2"] = "hello"; early["Button1"] = "x";
                Assert.Contains("您输入的验证码不正确", http.PostAsync("book.aspx", new FormUrlEncodedContent(early)).Result.Content.ReadAsStringAsync().Result);
                // Fetching the image sets the session's code. ReadCaptcha recovers it from the
                // returned bytes.
                code = ReadCaptcha(http.GetByteArrayAsync("ValidateCode.aspx").Result);
                // A fixed guess goes first, then the code read from the image. Each form is
                // rebuilt from the first page, so only the title and answer differ.
                foreach (string answer in new[] { "2222", code })
                {
                    var form = SiteClient.FormOf(page);
                    form["TextBox1"] = tag + "posted" + answer;
                    form["TextBox2"] = "hello";
                    form["TextBox3"] = answer;
                    form["Button1"] = "x";
                    string reply = http.PostAsync("book.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
                    Assert.Contains(answer == code ? "提交成功！请等待审核" : "您输入的验证码不正确", reply);
                }
            }
            // Only the post with the right code is kept, with qx 0. The LIKE counts one "posted"
            // row, so the early post and the guess were refused.
            Assert.Equal(0, Convert.ToInt32(Sql("select qx from book where liuyantitle=@p0", tag + "posted" + code)));
            Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from book where liuyantitle like @p0", tag + "posted%")));
        }

        /// <summary>Reads the captcha image by drawing candidate codes as ValidateCode.aspx draws the code. It keeps the
        /// 8 closest beginnings at each step: a character picked alone can be misled by the one after it (a J's hook).</summary>
        internal static string ReadCaptcha(byte[] jpeg)
        {
            const string chars = "23456789ABCDEFGHJKLMNPQRSTUWXYZ";
            using (var image = new Bitmap(new MemoryStream(jpeg)))
            using (var font = new Font("Arial", 10, FontStyle.Bold))
            {
                // Beam search: the first step scores all 31 single characters; each later step
                // extends the 8 kept prefixes by every character (248 candidates) and keeps the 8
                // best. After 4 steps the closest code is returned.
                var codes = new List<string> { "" };
                for (int k = 0; k < 4; k++)
                    codes = codes.SelectMany(code => chars.Select(c => code + c)).OrderBy(code => Distance(image, font, code)).Take(8).ToList();
                return codes[0];
            }
        }

        /// <summary>
        /// Draws the code in black on white at (3,3) on a bitmap the size of the image. It sums the
        /// absolute green difference over every pixel, so a lower score means a closer match.
        /// </summary>
        static long Distance(Bitmap image, Font font, string code)
        {
            using (var drawn = new Bitmap(image.Width, image.Height))
            using (var g = Graphics.FromImage(drawn))
            {
                g.FillRectangle(Brushes.White, 0, 0, drawn.Width, drawn.Height);
                g.DrawString(code, font, Brushes.Black, 3, 3);
                long score = 0;
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        score += Math.Abs(image.GetPixel(x, y).G - drawn.GetPixel(x, y).G);
                return score;
            }
        }

        [Fact]
        public void PollCountsAVoteAndVoteviewShowsTheCounts()
        {
            // votetype 0 shows radio buttons, 1 (what manager/vote_add.aspx makes) check boxes
            foreach (var type in new[] { new { Type = 0, Field = "Myvote1$radio1", Value = "green" }, new { Type = 1, Field = "Myvote1$check1$1", Value = "green" } })
            {
                string title = tag + "v" + type.Type;
                // Options and counts are pipe-separated in matching order. Green starts at 4, so
                // one counted vote gives "0|5|0".
                Sql("insert into t_vote (votetitle, vote, votenum, votetype) values (@p0, 'red|green|blue', '0|4|0', @p1)", title, type.Type);
                using (var site = new SiteClient())
                {
                    Assert.Contains(title, site.Get("index.aspx"));
                    // The same client presses the image button twice with the same choice. The
                    // expected 5, not 6, means the repeat isn't counted.
                    site.PostBack(null, new Dictionary<string, string> { { type.Field, type.Value } }, "Myvote1$ImageButton1");
                    site.PostBack(null, new Dictionary<string, string> { { type.Field, type.Value } }, "Myvote1$ImageButton1"); // counted once
                }
                Assert.StartsWith("0|5|0", Convert.ToString(Sql("select votenum from t_vote where votetitle=@p0", title)));
                string view = Get("voteview.aspx");
                Assert.Contains(title, view);
                // The pattern allows any non-digits between the option name and its count in the
                // view's markup.
                Assert.Matches("green[^0-9]*5", view);
            }
        }

        /// <summary>sitedir=news: the same pages served by an application whose Web.config says sitedir=news
        /// (env CMS_NEWS_URL, default the application at news/ of the site).</summary>
        [Fact]
        public void NewsSiteShowsAColumnListAndAnArticle()
        {
            var news = new Uri(Environment.GetEnvironmentVariable("CMS_NEWS_URL") ?? new Uri(SiteClient.Root, "news/").ToString());
            int column = Column(tag + "NS", 0, "0");
            int id = Article(tag + "news", column, 0, WebUtility.HtmlEncode("<i>" + tag + "</i>"));
            using (var http = new HttpClient { BaseAddress = news })
            {
                string list = http.GetStringAsync("list.aspx?classid=" + column).Result;
                Assert.Contains(tag + "news<", Main(list));
                Assert.DoesNotContain("SpecialList2.aspx", list); // the head of sites/news, not of sites/elravel
                Assert.Contains("<i>" + tag + "</i>", http.GetStringAsync("showarticle.aspx?id=" + id).Result);
            }
        }

        [Fact]
        public void GlobalRefusesSqlWordsInTheQueryString()
        {
            // A value holding select plus a space, or "and" between spaces, is refused.
            // "selection" shows that a word merely containing select is let through.
            Assert.Contains("URL中含有非法参数", Get("search.aspx?x=select%20*"));
            Assert.Contains("URL中含有非法参数", Get("search.aspx?txtkeyword=salt%20and%20pepper"));
            Assert.DoesNotContain("URL中含有非法参数", Get("search.aspx?txtkeyword=selection"));
        }

        [Fact]
        public void GlobalAnswersAThrowingPageWithItsErrorPage()
        {
            // ShowPhoto.aspx with no id must come back as the site's error page instead of a bare
            // failure.
            Assert.Contains("抱歉！在访问以下页面时可能发生了错误", Get("ShowPhoto.aspx"));
            // The page name 1<2.aspx is sent as %3C and must come back in the message encoded as
            // &lt;.
            Assert.Contains("/1&lt;2.aspx", Get("1%3C2.aspx")); // the message names the missing page as text
        }
    }
}
