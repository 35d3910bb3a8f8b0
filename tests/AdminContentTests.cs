/*
 * Drives the site's Admin and manager pages over HTTP with a SiteClient from Admin(): each step
 * loads a page with Get, fills a form with Fields and submits it with PostBack, then checks the
 * returned HTML, table rows read through Sql, or files under the web root. The helpers add
 * articles, specials and columns through those same pages. Each helper reads the new id back out
 * of the page that its postback returns. Every name a test creates ends in a random
 * eight-character suffix, so tests find their own rows again by that text. Some tests remove what
 * they made at the end, for example with DeleteColumn or a direct Sql delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

using static WelvaVan.CMS.Tests.SiteClient;

namespace WelvaVan.CMS.Tests
{
    /// <summary>Issue 9 over HTTP: the admin pages for articles, columns, channels, specials, site settings,
    /// keywords, announcements and friend links, run as an administrator would on the running site.
    /// Columns are made in channel 4, which the seed leaves empty, and removed again.</summary>
    public class AdminContentTests : CleanDatabase
    {
        /// <summary>
        /// Bytes sent as the upload named p.gif in the article picture test.
        /// </summary>
        static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

        /// <summary>
        /// Eight hex characters from a new Guid, for example 3f9a0c1b. These are appended to names
        /// so that rows from different tests and runs can be told apart and found by their text.
        /// </summary>
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>Group 1 of the first match of pattern after text in the last page.</summary>
        static string After(SiteClient c, string text, string pattern)
        {
            // Ordinal search, so the marker must match exactly. An empty text gives 0, so After
            // then searches the whole page; callers pass "" to find an id anywhere on the page.
            int at = c.Html.IndexOf(text, StringComparison.Ordinal);
            Assert.True(at >= 0, text);
            // Match with a start index begins the search at the marker, so only a match at or
            // after it counts. Group 1 is the part the caller gets back.
            var m = new Regex(pattern).Match(c.Html, at);
            Assert.True(m.Success, pattern + " after " + text);
            return m.Groups[1].Value;
        }

        /// <summary>The table row of the last page that shows text.</summary>
        static string RowOf(SiteClient c, string text)
        {
            // Singleline lets . cross line breaks, and the lazy .*? stops at the first following
            // </tr>, so each match runs from one <tr to its closing tag.
            foreach (Match row in Regex.Matches(c.Html, "<tr\\b.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text)) return row.Value;
            // Null when no row on the page shows the text.
            return null;
        }

        internal static string WebRoot()
        {
            // Climbs from the folder of the test binaries until a parent holds a WelvaVan.CMS.Web
            // folder. If none does, d becomes null at the drive root and the next check throws.
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "WelvaVan.CMS.Web"))) d = d.Parent;
            // The web application's folder. The column tests look here for the folders and list
            // pages the site writes under sites/ and html/.
            return Path.Combine(d.FullName, "WelvaVan.CMS.Web", "src", "WelvaVan", "CMS", "Web");
        }

        static string ArticleId(SiteClient c, string title)
        {
            // Reloads the list so the lookup sees the latest titles, whatever page was loaded
            // before.
            c.Get("Admin/Article_list.aspx");
            // The title goes into the pattern unescaped, and the titles used here are letters and
            // hex digits only. The id comes from the article_modify link whose text is exactly the
            // title.
            return After(c, "", "article_modify\\.aspx\\?ID=(\\d+)'>" + title + "<");
        }

        static void AddArticle(SiteClient c, string title, params string[] flags)
        {
            // The add form is loaded first, because each PostBack(null, …) in these tests submits
            // the form of the page just loaded.
            c.Get("Admin/Airticle_Add.aspx");
            // Puts the article in column 1 with an HTML body; EditArticle later looks for the text
            // "body of <title>" in the edit form.
            var f = Fields("txtTitle", title, "ddlClassID", "1", "content5", "<p>body of " + title + "</p>");
            // Each named flag box, such as cbFlash or cbCommend, is posted as "on", the value a
            // ticked checkbox sends.
            foreach (var flag in flags) f[flag] = "on";
            c.PostBack(null, f, "Button1");
        }

        /// <summary>Runs the article list's batch operation op on the articles titled so.</summary>
        static void Operate(SiteClient c, string op, params string[] titles)
        {
            c.Get("Admin/Article_list.aspx");
            // Going by what the tests then assert, op "1" deletes, "2" audits, "3" unaudits and
            // "4" publishes the ticked articles.
            var f = Fields("ddloperation", op);
            // Ticks the WillBeDeleted box in the row of each title. The > and < around the title
            // stop a row from matching when its title merely contains this one.
            foreach (var t in titles) f[c.InRow(">" + t + "<", "WillBeDeleted")] = "on";
            c.PostBack(null, f, "btOK");
        }

        static string AddSpecial(SiteClient c, string name)
        {
            c.Get("Admin/Special_Add.aspx?action=add");
            // Posts the name as both the special's name and its directory.
            c.PostBack(null, Fields("txtSpecialName", name, "txtSpecialDir", name), "Button1");
            // The id comes from the modify link of the new special on the returned page; &amp; is
            // how the & appears in the markup.
            return After(c, "", "action=modify&amp;id=(\\d+)'>" + name + "<");
        }

        /// <summary>Adds a column of channel 4 under parent through the Admin add page (or manager's) and returns its id.</summary>
        static string AddColumn(SiteClient c, string name, string parent, string folder = "Admin")
        {
            // ParentID 0 makes a top-level column, and any other id nests the new column under
            // that column. folder chooses the Admin or the manager copy of the add page.
            c.Get(folder + "/class_add.aspx?ChannelID=4&ParentID=" + parent);
            c.PostBack(null, Fields("txtClassName", name, "txtClassDir", name), "Button1");
            // The trailing & in the pattern ties the match to the whole name, so a1 does not match
            // a link for a1x.
            return After(c, "", "ClassID=(\\d+)&amp;ClassName=" + name + "&");
        }

        static void DeleteColumn(SiteClient c, string name)
        {
            // Fires the Link_delete control in the column's row and sends no fields. The page last
            // loaded must list the column. DeleteColumnWithItsChildren shows that the column's
            // sub-columns go with it.
            c.PostBack(null, null, eventTarget: c.InRow(">" + name + "<", "Link_delete"));
        }

        [Fact]
        public void AddArticleWithPictureFlagsColumnAndSpecial()
        {
            using (var c = Admin())
            {
                // The special is made first so that its id can be chosen in ddlSpecial.
                string t = "art" + U(), sid = AddSpecial(c, "sp" + U());
                c.Get("manager/Airticle_Add.aspx");
                // Uploads the picture with btUpoad before saving. The page then shows the picture
                // in Image1, and its path is read from there.
                c.PostBack(null, null, "btUpoad", fileField: "file1", fileName: "p.gif", file: Gif);
                // Captures the path without its leading slash, for example files/x.gif. Later
                // lines use it both as text expected in the body and as an address to fetch.
                string pic = After(c, "id=\"Image1\"", "src=\"/?(files/[^\"]+)\"");
                // No picture field is sent with the save; the picture comes from the earlier
                // upload postback on this page.
                c.PostBack(null, Fields("txtTitle", t, "cbFlash", "on", "cbCommend", "on", "ddlSpecial", sid), "Button1");
                // A save from the manager copy lands on the Admin article list.
                Assert.EndsWith("Admin/Article_list.aspx", c.Url.AbsolutePath);
                c.Get("manager/article_modify.aspx?ID=" + ArticleId(c, t));
                Assert.Matches("<option selected=\"selected\" value=\"" + sid + "\"", c.Html);
                // The alternation accepts checked either before or after the id attribute.
                Assert.Matches("id=\"cbFlash\"[^>]*checked|checked[^>]*id=\"cbFlash\"", c.Html);
                Assert.Matches("id=\"Image1\"[^>]*s_", c.Html);
                // The body holds an img tag pointing at the uploaded file, shown HTML-encoded and
                // without quotes around src.
                Assert.Contains("&lt;img src=/" + pic, c.Html);
                c.Get(pic);
                Assert.Equal(HttpStatusCode.OK, c.Status);
            }
        }

        [Fact]
        public void EditArticle()
        {
            using (var c = Admin())
            {
                string t = "art" + U();
                AddArticle(c, t);
                string id = ArticleId(c, t);
                c.Get("manager/article_modify.aspx?ID=" + id);
                // The body sits HTML-encoded in the editor, so it is decoded before the check.
                Assert.Contains("body of " + t, WebUtility.HtmlDecode(c.Html));
                // Renames the article, sets an author, and picks rbHtml in the html radio group,
                // which asks for a static page.
                c.PostBack(null, Fields("txtTitle", t + "x", "txtAuthor", "au" + t, "html", "rbHtml"), "Button1");
                // The same id under the new title shows that the edit changed the row rather than
                // adding a new one.
                Assert.Equal(id, ArticleId(c, t + "x"));
                Assert.Equal("au" + t, Sql("select author from t_article where id=@p0", int.Parse(id)));
                // With rbHtml chosen, the stored file name lies under html/.
                Assert.StartsWith("html/", Sql("select filename from t_article where id=@p0", int.Parse(id)).ToString());
                // with no column chosen the static page can't be made, and the page says why
                c.Get("manager/article_modify.aspx?ID=" + id);
                c.PostBack(null, Fields("ddlClassID", "0", "html", "rbHtml"), "Button1");
                // Only checks that labMsg1 holds some text; the wording itself is not checked.
                Assert.Matches("id=\"labMsg1\"[^>]*>[^<]+<", c.Html);
            }
        }

        [Fact]
        public void FilterArticlesByFlagsColumnAndTitle()
        {
            using (var c = Admin())
            {
                string u = U();
                // Three articles: f has only cbFlash, fc has both flags, and c has only cbCommend.
                AddArticle(c, "f" + u, "cbFlash");
                AddArticle(c, "fc" + u, "cbFlash", "cbCommend");
                AddArticle(c, "c" + u, "cbCommend");
                // Querying with only cbFlash ticked keeps f and fc and leaves out c.
                c.PostBack(null, Fields("cbFlash", "on"), "btnQuery");
                Assert.Contains(">f" + u + "<", c.Html);
                Assert.Contains(">fc" + u + "<", c.Html);
                Assert.DoesNotContain(">c" + u + "<", c.Html);
                // With both boxes ticked only fc, which has both flags, is left.
                c.PostBack(null, Fields("cbFlash", "on", "cbCommend", "on"), "btnQuery");
                Assert.DoesNotContain(">f" + u + "<", c.Html);
                Assert.Contains(">fc" + u + "<", c.Html);
                // A fresh Get of the root copy of the list, so no flag box from the earlier
                // queries is still ticked.
                c.Get("Article_List.aspx");
                // The title fc<u> contains c<u>, yet the test expects only c<u> to be listed for
                // this keyword.
                c.PostBack(null, Fields("ddlClassID", "1", "txtKeyWord", "c" + u), "btnQuery");
                Assert.Contains(">c" + u + "<", c.Html);
                Assert.DoesNotContain(">fc" + u + "<", c.Html);
                // Column 2 shows none of these articles, since all of them were added to column 1.
                c.PostBack(null, Fields("ddlClassID", "2"), "btnQuery");
                Assert.DoesNotContain(">c" + u + "<", c.Html);
            }
        }

        [Fact]
        public void AuditAndUnauditOnlyTheChosen()
        {
            using (var c = Admin())
            {
                string u = U();
                AddArticle(c, "a" + u);
                AddArticle(c, "b" + u);
                // Audits a alone; the row marks then show a as audited and b as still unaudited.
                Operate(c, "2", "a" + u);
                Assert.Contains("已审核", RowOf(c, ">a" + u + "<"));
                Assert.Contains("未审核", RowOf(c, ">b" + u + "<"));
                Operate(c, "3", "a" + u);
                Assert.Contains("未审核", RowOf(c, ">a" + u + "<"));
                c.PostBack(null, null, eventTarget: c.InRow(">a" + u + "<", "lkDown")); // 下移 reads the row's key on the postback
                // Moving the row down leaves its audit state as it was.
                Assert.Contains("未审核", RowOf(c, ">a" + u + "<"));
            }
        }

        [Fact]
        public void DeleteArticles()
        {
            using (var c = Admin())
            {
                string u = U();
                AddArticle(c, "a" + u);
                AddArticle(c, "b" + u);
                Operate(c, "1", "a" + u);
                Assert.DoesNotContain(">a" + u + "<", c.Html);
                // Deletes b through its own row link instead of the batch operation.
                c.PostBack(null, null, eventTarget: c.InRow(">b" + u + "<", "lkDel"));
                Assert.DoesNotContain(">b" + u + "<", c.Html);
                // The root copy of the list no longer shows b either.
                c.Get("Article_List.aspx");
                Assert.DoesNotContain(">b" + u + "<", c.Html);
            }
        }

        [Fact]
        public void PublishArticlePageFromList()
        {
            using (var c = Admin())
            {
                string t = "art" + U();
                AddArticle(c, t);
                // lkBuild in the article's row writes its static page.
                c.PostBack(null, null, eventTarget: c.InRow(">" + t + "<", "lkBuild"));
                // After the build, the row shows the page's name in a cell of the form html/….htm,
                // which is read from the first such cell after the title.
                string file = After(c, ">" + t + "<", "<td>(html/[^<]+\\.htm)</td>");
                c.Get(file);
                Assert.Equal(HttpStatusCode.OK, c.Status);
                Assert.Contains(t, c.Html);
                // The published page holds the breadcrumb: a link to the home page followed by
                // column 1's list link.
                Assert.Contains("<a href='/index.html' title='首页'>首页</a>><a href='/list.aspx?classid=1'", c.Html);
                Assert.Contains("<a href=\"/list.aspx?classid=1\">", c.Html); // the column menu

                // an article left in no column (请选择分类) is published by its row and by the batch too
                string n = "n" + U();
                c.Get("Admin/Airticle_Add.aspx");
                // ddlClassID 0 leaves the article in no column.
                c.PostBack(null, Fields("txtTitle", n, "ddlClassID", "0", "content5", "<p>" + n + "</p>"), "Button1");
                c.PostBack(null, null, eventTarget: c.InRow(">" + n + "<", "lkBuild"));
                Assert.Matches("<td>html/[^<]+\\.htm</td>", RowOf(c, ">" + n + "<"));
                // Op "4" is the batch publish. The article is still listed afterwards, which shows
                // the batch went through on an article with no column.
                Operate(c, "4", n);
                Assert.Contains(">" + n + "<", c.Html);
            }
        }

        [Fact]
        public void AddColumnAndSubColumnsShowsTreeInOrderWithDepth()
        {
            using (var c = Admin())
            {
                // Builds the tree a > b > d and a > c. d and c are added through the manager copy,
                // so both copies of the add page are covered.
                string u = U(), a = AddColumn(c, "a" + u, "0"), b = AddColumn(c, "b" + u, a);
                AddColumn(c, "d" + u, b, "manager");
                AddColumn(c, "c" + u, a, "manager");
                // sub-columns follow their parent, the newest first, one ideographic space deeper per level
                Assert.Matches(">a" + u + "<.*>\u3000\\|--c" + u + "<.*>\u3000\\|--b" + u + "<.*>\u3000\u3000\\|--d" + u + "<", c.Html.Replace("\n", ""));
                // Adding a column makes folders: b gets sites/elravel/Article/b<u>.
                Assert.True(Directory.Exists(Path.Combine(WebRoot(), "sites", "elravel", "Article", "b" + u)));
                // d gets html/d<u> followed by the year and the month. The month is not
                // zero-padded, so month 5 of year Y gives a folder name ending in Y5.
                Assert.True(Directory.Exists(Path.Combine(WebRoot(), "html", "d" + u + DateTime.Now.Year + DateTime.Now.Month)));
                c.Get("Admin/class_list.aspx?ChannelID=4");
                // The marker has no leading >, because the tree puts the indent and |-- in front
                // of the name inside the same tag.
                c.PostBack(null, null, eventTarget: c.InRow("b" + u + "<", "Link_build"));
                // Building b writes html/b<u>/list.htm.
                Assert.True(File.Exists(Path.Combine(WebRoot(), "html", "b" + u, "list.htm")));
                c.Get("manager/class_list.aspx?ChannelID=4");
                // The manager copy of the list builds a in the same way.
                c.PostBack(null, null, eventTarget: c.InRow("a" + u + "<", "Link_build"));
                Assert.True(File.Exists(Path.Combine(WebRoot(), "html", "a" + u, "list.htm")));
                // Deleting a also removes b, c and d, leaving channel 4 as it was.
                DeleteColumn(c, "a" + u);
            }
        }

        [Fact]
        public void EditColumn()
        {
            using (var c = Admin())
            {
                string u = U(), id = AddColumn(c, "e" + u, "0");
                // The Admin list links the modify page through ../manager/. The captured query is
                // HTML-decoded because &amp; separates its parameters in the markup.
                c.Get("manager/" + WebUtility.HtmlDecode(After(c, "", "'\\.\\./manager/(class_modify\\.aspx\\?[^']*ClassID=" + id + "&[^']*)'")));
                Assert.Contains("value=\"e" + u + "\"", c.Html);
                // Renames the column and sets its readme text.
                c.PostBack(null, Fields("txtClassName", "x" + u, "txtReadme", "r"), "Button1");
                Assert.EndsWith("manager/class_list.aspx", c.Url.AbsolutePath);
                Assert.Contains(">x" + u + "<", c.Html);
                // On the manager list the link has no ../manager/ prefix, so a second pattern
                // reads it.
                c.Get("manager/" + WebUtility.HtmlDecode(After(c, "", "'(class_modify\\.aspx\\?[^']*ClassID=" + id + "&[^']*)'")));
                // FormOf reads the form's field values; the readme text was saved.
                Assert.Equal("r", FormOf(c.Html)["txtReadme"]);
                DeleteColumn(c, "x" + u);
            }
        }

        [Fact]
        public void DeleteColumnWithItsChildren()
        {
            using (var c = Admin())
            {
                string u = U(), a = AddColumn(c, "a" + u, "0"), b = AddColumn(c, "b" + u, a);
                DeleteColumn(c, "a" + u);
                // The page reports that the delete succeeded.
                Assert.Contains("删除成功", c.Html);
                Assert.DoesNotContain("a" + u + "<", c.Html);
                Assert.DoesNotContain("b" + u + "<", c.Html);
                // Neither the parent row nor the child row is left in t_class.
                Assert.Equal(0, Convert.ToInt32(SiteClient.Sql("select count(*) from t_class where ClassID in (@p0, @p1)", int.Parse(a), int.Parse(b))));
            }
        }

        [Fact]
        public void BuildColumnListPage()
        {
            using (var c = Admin())
            {
                string u = U();
                // The add returns the list, so the row's build link can be fired without another
                // Get.
                AddColumn(c, "l" + u, "0");
                c.PostBack(null, null, eventTarget: c.InRow(">l" + u + "<", "Link_build"));
                // The column is deleted before its built page is requested, and the test still
                // expects that page to be served.
                DeleteColumn(c, "l" + u);
                c.Get("html/l" + u + "list.htm");
                Assert.Equal(HttpStatusCode.OK, c.Status);
            }
        }

        [Fact]
        public void AddChannelAndSeeItListed()
        {
            using (var c = Admin())
            {
                string n = "ch" + U();
                c.Get("Admin/Channel_Add.aspx");
                // The name is posted as both the channel name and its directory.
                c.PostBack(null, Fields("txtChannelName", n, "txtChannelDir", n), "Button1");
                Assert.EndsWith("Admin/Channel_List.aspx", c.Url.AbsolutePath);
                Assert.Contains("<td>" + n + "</td>", c.Html);
                // The channel is removed straight from T_Channel.
                SiteClient.Sql("delete from T_Channel where ChannelName=@p0", n);
            }
        }

        [Fact]
        public void AddEditListAndSearchSpecials()
        {
            using (var c = Admin())
            {
                string u = U(), id = AddSpecial(c, "s" + u);
                AddSpecial(c, "t" + u);
                // Sets a template through the Admin copy of the modify page.
                c.Get("Admin/Special_Add.aspx?action=modify&id=" + id);
                c.PostBack(null, Fields("txtSpecialTemplate", "s" + u + ".html"), "Button1");
                c.Get("manager/Special_Add.aspx?action=modify&id=" + id);
                Assert.Contains("value=\"s" + u + "\"", c.Html);
                // Renames the special through the manager copy.
                c.PostBack(null, Fields("txtSpecialName", "s" + u + "x"), "Button1");
                // The save lands on the Admin special list, which shows the new name in the
                // special's modify link.
                Assert.EndsWith("Admin/SpecialList.aspx", c.Url.AbsolutePath);
                Assert.Contains("id=" + id + "'>s" + u + "x<", c.Html);
                // The rename posted only the name, yet the template saved earlier through the
                // Admin form is kept.
                Assert.Equal("s" + u + ".html", SiteClient.Sql("select specialtemplate from T_Special where SpecialID=@p0", id));
                // The keyword finds s<u>x and not t<u>.
                c.PostBack(null, Fields("txtKeyWord", "s" + u), "btnQuery");
                Assert.Contains(">s" + u + "x<", c.Html);
                Assert.DoesNotContain(">t" + u + "<", c.Html);
                // The root copy of the list filters in the same way.
                c.Get("SpecialList.aspx");
                c.PostBack(null, Fields("txtKeyWord", "t" + u), "btnQuery");
                Assert.Contains(">t" + u + "<", c.Html);
                Assert.DoesNotContain(">s" + u + "x<", c.Html);
            }
        }

        [Fact]
        public void DeleteSpecials()
        {
            using (var c = Admin())
            {
                string u = U();
                AddSpecial(c, "a" + u);
                AddSpecial(c, "b" + u);
                AddSpecial(c, "c" + u);
                // Batch delete on the list that the last add returned: a's box is ticked and
                // ddloperation is set to 1.
                c.PostBack(null, Fields(c.InRow(">a" + u + "<", "WillBeDeleted"), "on", "ddloperation", "1"), "btOK");
                Assert.DoesNotContain(">a" + u + "<", c.Html);
                c.PostBack(null, null, eventTarget: c.InRow(">b" + u + "<", "lkDel"));
                Assert.DoesNotContain(">b" + u + "<", c.Html);
                c.PostBack(null, null, eventTarget: c.InRow(">c" + u + "<", "lkUp")); // 上移 reads the row's key on the postback
                // Moving c up keeps it listed.
                Assert.Contains(">c" + u + "<", c.Html);
                // The root copy of the list deletes by row link as well.
                c.Get("SpecialList.aspx");
                c.PostBack(null, null, eventTarget: c.InRow(">c" + u + "<", "lkDel"));
                Assert.DoesNotContain(">c" + u + "<", c.Html);
            }
        }

        [Fact]
        public void SiteSettingsShowOnPublishedHomePage()
        {
            using (var c = Admin())
            {
                string n = "site" + U();
                c.Get("manager/website.aspx");
                // Keeps the current name so the last step can put it back.
                string old = SiteClient.FormOf(c.Html)["txtSiteName"];
                c.PostBack(null, Fields("txtSiteName", n), "btSave");
                // The Admin copy opened for site 1 shows the name saved through the manager copy.
                c.Get("Admin/website.aspx?siteid=1");
                Assert.Contains("value=\"" + n + "\"", c.Html);
                c.PostBack(null, Fields("txtSiteName", n + "a"), "btSave");
                // BuildIndex writes index.html, which then carries the latest name.
                c.Get("Admin/BuildIndex.aspx");
                c.PostBack(null, null, "Button1");
                c.Get("index.html");
                Assert.Contains(n + "a", c.Html);
                c.Get("Admin/website.aspx?siteid=1");
                // Restores the name saved at the start.
                c.PostBack(null, Fields("txtSiteName", old), "btSave");
            }
        }

        [Fact]
        public void SiteSettingsOpenedWithoutASiteIdSaveNothingAndSaySo()
        {
            using (var c = Admin())
            {
                // Site 1's name before the test, compared at the end.
                object name = SiteClient.Sql("select site_name from t_website where id=1");
                // Opens the Admin copy without siteid.
                c.Get("Admin/website.aspx");
                c.PostBack(null, Fields("txtSiteName", "site" + U()), "btSave");
                // The save answers 200 with a message instead of an error page.
                Assert.Equal(HttpStatusCode.OK, c.Status);
                Assert.Contains("网站不存在，未保存！", c.Html);
                // The name in t_website is unchanged.
                Assert.Equal(name, SiteClient.Sql("select site_name from t_website where id=1"));
            }
        }

        [Fact]
        public void AddAndDeleteKeywords()
        {
            using (var c = Admin())
            {
                string k = "kw" + U();
                c.Get("keyword.aspx");
                // txtKewWord is the field's name as the page has it.
                c.PostBack(null, Fields("txtKewWord", k), "btnAdd");
                // The list shows each keyword between "| " and " |".
                Assert.Contains("| " + k + " |", c.Html);
                // Deletes the keyword through its row's Link_delete.
                c.PostBack(null, null, eventTarget: c.InRow("| " + k + " |", "Link_delete"));
                Assert.DoesNotContain("| " + k + " |", c.Html);
            }
        }

        [Fact]
        public void AddEditListAndDeleteAnnouncements()
        {
            using (var c = Admin())
            {
                string t = "pl" + U();
                c.Get("manager/placard.aspx");
                // Adds an announcement with title and content through btCommit.
                c.PostBack(null, Fields("txtTitle", t, "txtContent", "notice"), "btCommit");
                // The id comes from the announcement's modify link on the returned page.
                c.Get("manager/placard_modify.aspx?id=" + After(c, "", "placard_modify\\.aspx\\?id=(\\d+)'>" + t + "<"));
                // The saved content fills the textarea.
                Assert.Contains("notice</textarea>", c.Html);
                // Posts only the new title; the returned page lists the renamed announcement.
                c.PostBack(null, Fields("txtTitle", t + "x"), "btCommit");
                Assert.Contains(">" + t + "x<", c.Html);
                // Deletes it through its row's lkDel.
                c.PostBack(null, null, eventTarget: c.InRow(">" + t + "x<", "lkDel"));
                Assert.DoesNotContain(">" + t + "x<", c.Html);
            }
        }

        [Fact]
        public void AnEditedAnnouncementKeepsARealDate()
        {
            using (var c = Admin())
            {
                string t = "pd" + U();
                c.Get("manager/placard.aspx");
                c.PostBack(null, Fields("txtTitle", t, "txtContent", "notice"), "btCommit");
                c.Get("manager/placard_modify.aspx?id=" + After(c, "", "placard_modify\\.aspx\\?id=(\\d+)'>" + t + "<"));
                // Edits only the content.
                c.PostBack(null, Fields("txtContent", "notice 2"), "btCommit");
                // The cell between " | " marks in the row must contain the current year.
                Assert.Matches(" \\| [^|]*" + DateTime.Now.Year + "[^|]* \\| ", RowOf(c, ">" + t + "<"));
            }
        }

        [Fact]
        public void AddEditAndDeleteFriendLinks()
        {
            using (var c = Admin())
            {
                string t = "fl" + U();
                c.Get("manager/friendlink.aspx");
                // Button18 adds the link with its name, address and order.
                c.PostBack(null, Fields("LinkName", t, "LinkURL", "http://localhost/", "LinkOrder", "3"), "Button18");
                // Inline edit: the LinkName box in the row gets the new name and the row's
                // lkUpdate is fired. Both control names are read from the page before the post.
                c.PostBack(null, Fields(c.InRow(">" + t + "<", "LinkName"), t + "x"), eventTarget: c.InRow(">" + t + "<", "lkUpdate"));
                Assert.Contains("<td>" + t + "x</td>", c.Html);
                // The delete is a grid command: the target is LinkView and the argument has the
                // form Delete$3, read from the first Delete$n after the renamed link's cell.
                c.PostBack(null, null, eventTarget: "LinkView", eventArgument: After(c, ">" + t + "x<", "(Delete\\$\\d+)"));
                Assert.DoesNotContain(t + "x", c.Html);
            }
        }
    }
}
