/*
 * Exercises the Admin, manager and root pages for ad places and ads, photo albums and photos,
 * slides, polls, templates, tags, the help page and WebForm1 over HTTP with a SiteClient from
 * Admin(). Each test instance has its own tag, "s" plus eight hex characters, and uses it in every
 * name it creates, so its rows can be found in pages and through Sql. Some tests seed rows
 * straight into tables with Sql and then drive the pages. Others upload a 16×16 JPEG made by Jpeg
 * and read back the paths the site stored. Checks cover returned HTML, redirect addresses, served
 * files and table rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

using static WelvaVan.CMS.Tests.SiteClient;

namespace WelvaVan.CMS.Tests
{
    /// <summary>The admin jobs of ads, photo albums, slides, polls, templates and tags, over HTTP on the running site.</summary>
    public class AdminSiteTests : CleanDatabase
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets a fresh tag.
        /// </summary>
        readonly string tag = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);

        static byte[] Jpeg()
        {
            // The image is encoded afresh on every call. Tests compare a served file's length with
            // Jpeg().Length, so every call must give bytes of the same length.
            using (var bitmap = new Bitmap(16, 16))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        static int Id(string sql, string value)
        {
            // A query that finds no row gives null, and Convert.ToInt32 turns null into 0.
            return Convert.ToInt32(SiteClient.Sql(sql, value));
        }

        int AddPlace(SiteClient site)
        {
            site.Get("Admin/AdPlace.aspx");
            // The board name is the tag and the file name is <tag>.js. The ad script is later
            // fetched at adjs/<tag>.js, and rows are found by that file name.
            site.PostBack(null, Fields("txtBoardNameAdd", tag, "txtFileNameAdd", tag + ".js"), "btAdd");
            // The place's id is read from the table rather than the page.
            return Id("select boardid from T_AdPlace where BoardName=@p0", tag);
        }

        [Fact]
        public void AddRenameAndDeleteAnAdPlace()
        {
            using (var site = Admin())
            {
                int place = AddPlace(site);
                Assert.Contains("value=\"" + tag + "\"", site.Html);
                // The row is found by its file name, because the name sits in an editable box.
                // That box gets the new name, and then the row's lkModify fires.
                site.PostBack(null, Fields(site.InRow(tag + ".js", "txtBoardName"), tag + "r"), eventTarget: site.InRow(tag + ".js", "lkModify"));
                Assert.Equal(tag + "r", SiteClient.Sql("select BoardName from T_AdPlace where boardid=@p0", place));
                Assert.Contains("value=\"" + tag + "r\"", site.Html);

                // Batch delete with the row's box ticked and ddloperation set to 1.
                site.PostBack(null, Fields(site.InRow(tag + ".js", "WillBeDeleted"), "on", "ddloperation", "1"), "btOK");
                Assert.Null(SiteClient.Sql("select boardid from T_AdPlace where boardid=@p0", place));
                // After the delete, InRow finds no such row and gives null.
                Assert.Null(site.InRow(tag + ".js", "WillBeDeleted"));
            }
        }

        [Fact]
        public void TheRootAdPlacePageDeletesPlacesAndKeepsTheArticlesOfTheirIds()
        {
            using (var site = Admin())
            {
                var ids = new List<int>();
                foreach (string s in new[] { "a", "b" })
                {
                    int id; // an article whose id no ad place has yet
                    // Inserts articles until one's identity is not yet the boardid of any place.
                    // The same number then becomes the new place's boardid.
                    do id = Convert.ToInt32(SiteClient.Sql("insert into t_article (title) values (@p0); select @@IDENTITY", tag + s));
                    while (Convert.ToInt32(SiteClient.Sql("select count(*) from T_AdPlace where boardid=@p0", id)) > 0);
                    ids.Add(id);
                    // @p1 is used for both the board name and the file name.
                    SiteClient.Sql("insert into T_AdPlace (boardid, BoardName, FileName) values (@p0, @p1, @p1)", id, tag + s);
                }
                // The root copy of the ad place page: a is deleted through its row link and b
                // through the batch.
                site.Get("AdPlace.aspx");
                site.PostBack(null, null, eventTarget: site.InRow(tag + "a", "lkDel"));
                site.PostBack(null, Fields(site.InRow(tag + "b", "WillBeDeleted"), "on", "ddloperation", "1"), "btOK");
                // Both places are gone.
                Assert.Equal(0, Convert.ToInt32(SiteClient.Sql("select count(*) from T_AdPlace where boardid in (@p0, @p1)", ids[0], ids[1])));
                // The two articles with the same ids are both still there, so the deletes touched
                // only T_AdPlace.
                Assert.Equal(2, Convert.ToInt32(SiteClient.Sql("select count(*) from t_article where id in (@p0, @p1)", ids[0], ids[1])));
            }
        }

        [Fact]
        public void PictureAndFlashAdsWriteTheScriptOfTheirPlace()
        {
            using (var site = Admin())
            {
                string place = AddPlace(site).ToString();
                site.Get("Admin/AdList_Add.aspx?action=add");
                // Picture ad: the JPEG goes up with btUpoad together with the form fields, and
                // Button1 then saves.
                site.PostBack(null, Fields("ddlAdPlace", place, "txtTitle", tag, "txturl", "http://127.0.0.1/", "txtWidth", "468", "txtHeight", "60"),
                    "btUpoad", fileField: "file1", fileName: "ad.jpg", file: Jpeg());
                site.PostBack(null, null, "Button1");
                Assert.Equal("/Admin/Adlist.aspx", site.Url.AbsolutePath);
                // Get returns the body of the served script.
                string script = site.Get("adjs/" + tag + ".js");
                // ^ ties the match to the start of the script: a link to the ad's address around
                // an img from files/, sized 468 by 60.
                Assert.Matches("^document.writeln\\(\"<a href='http://127.0.0.1/' target='_blank'><img src='[^']*files/[^']+' width='468' height='60'", script);

                site.Get("manager/AdList_Add.aspx?action=add");
                // Flash ad through the manager copy: rbflash is chosen in the adkind group, and
                // the file is named ad.swf.
                site.PostBack(null, Fields("ddlAdPlace", place, "adkind", "rbflash", "txtTitle", tag + "f", "txtWidth", "300", "txtHeight", "200"),
                    "btUpoad", fileField: "file1", fileName: "ad.swf", file: new byte[] { 70, 87, 83, 9 });
                site.PostBack(null, null, "Button1");
                Assert.Equal("/manager/Adlist.aspx", site.Url.AbsolutePath);
                Assert.Contains(tag + "f", site.Html);
                // The place's script now starts with the flash embed at 300 by 200 and holds no
                // img tag.
                script = site.Get("adjs/" + tag + ".js");
                Assert.Matches("^document.writeln\\(\"<embed src='[^']*files/[^']+\\.swf' [^>]*type='application/x-shockwave-flash' width='300' height='200'>", script);
                Assert.DoesNotContain("<img", script);
            }
        }

        [Fact]
        public void AnAdSavedWithoutItsSizeIsAdded()
        {
            using (var site = Admin())
            {
                string place = AddPlace(site).ToString();
                foreach (string folder in new[] { "Admin", "manager" })
                {
                    site.Get(folder + "/AdList_Add.aspx?action=add");
                    // Width and height are posted empty and nothing is uploaded; both copies of
                    // the page still save the ad and list it.
                    site.PostBack(null, Fields("ddlAdPlace", place, "txtTitle", tag + folder, "txtWidth", "", "txtHeight", ""), "Button1");
                    Assert.Equal("/" + folder + "/Adlist.aspx", site.Url.AbsolutePath);
                    Assert.Contains(tag + folder, site.Html);
                }
            }
        }

        [Fact]
        public void ListSearchAndDeleteAds()
        {
            // Two ads are seeded at boardid 0 so that the list has rows to filter.
            SiteClient.Sql("insert into T_Adlist (boardid, title) values (0, @p0)", tag + "a");
            SiteClient.Sql("insert into T_Adlist (boardid, title) values (0, @p0)", tag + "b");
            using (var site = Admin())
            {
                site.Get("Admin/Adlist.aspx");
                // The keyword query shows a and hides b.
                site.PostBack(null, Fields("txtKeyWord", tag + "a"), "btnQuery");
                Assert.Contains(tag + "a", site.Html);
                Assert.DoesNotContain(tag + "b", site.Html);
                site.PostBack(null, Fields(site.InRow(tag + "a", "WillBeDeleted"), "on", "ddloperation", "1"), "btOK");
                Assert.Null(site.InRow(tag + "a", "WillBeDeleted"));
                // The row is gone from T_Adlist too.
                Assert.Null(SiteClient.Sql("select id from T_Adlist where title=@p0", tag + "a"));
            }
        }

        [Fact]
        public void AddAnAlbumWithACoverAndPhotosShownOnThePublicPages()
        {
            using (var site = Admin())
            {
                site.Get("photoAlbums_add.aspx?action=add");
                // Uploads the cover with btUpload; btOK then saves the album into class 2.
                site.PostBack(null, Fields("txtTitle", tag, "ddlClassID", "2"), "btUpload", fileField: "file1", fileName: "cover.jpg", file: Jpeg());
                site.PostBack(null, null, "btOK");
                // The save lands on the root album list.
                Assert.Equal("/photo_list.aspx", site.Url.AbsolutePath);
                Assert.Contains(tag, site.Html);
                int album = Id("select id from t_photoAlbums where title=@p0", tag);

                site.Get("photo_add.aspx?albumsid=" + album + "&title=" + tag);
                // Uploads a photo with a caption; btOK then saves it to the album.
                site.PostBack(null, Fields("txtContent", tag + "p"), "btUpload", fileField: "file1", fileName: "p.jpg", file: Jpeg());
                site.PostBack(null, null, "btOK");
                // The save stays on photo_add.
                Assert.Equal("/photo_add.aspx", site.Url.AbsolutePath);
                string photo = SiteClient.Sql("select fname from t_photo where albumsid=@p0", album).ToString();
                // The page shows the photo's stored fname with s_ in front.
                Assert.Contains("s_" + photo, site.Html);

                // The public photo list shows the photo and its caption.
                Assert.Contains(photo, site.Get("photolist.aspx?albumsid=" + album));
                Assert.Contains(tag + "p", site.Html);
                // The public album page for class 2 shows the album.
                Assert.Contains(tag, site.Get("PhotoAlbums.aspx?classid=2"));
            }
        }

        [Fact]
        public void EachQueuedPhotoKeepsItsOwnTitleAndText()
        {
            // select @@IDENTITY in the same batch returns the id of the album just inserted.
            int album = Convert.ToInt32(SiteClient.Sql("insert into t_photoAlbums (title, classid) values (@p0, 2); select @@IDENTITY", tag));
            using (var site = Admin())
            {
                site.Get("photo_add.aspx?albumsid=" + album + "&title=" + tag);
                // Two uploads are queued before one save, each with its own title and text.
                site.PostBack(null, Fields("txtTitle", "日出 Sunrise", "txtContent", "c1"), "btUpload", fileField: "file1", fileName: "p.jpg", file: Jpeg());
                site.PostBack(null, Fields("txtTitle", "日落 Sunset", "txtContent", "c2"), "btUpload", fileField: "file1", fileName: "p.jpg", file: Jpeg());
                site.PostBack(null, null, "btOK");
                // nothing is queued any more
                Assert.DoesNotContain("抱歉！在访问以下页面时可能发生了错误", site.PostBack(null, null, "btOK"));
                // After the save, each title carries the text posted with its own upload.
                Assert.Equal("c1", SiteClient.Sql("select content from t_photo where albumsid=@p0 and title=@p1", album, "日出 Sunrise"));
                Assert.Equal("c2", SiteClient.Sql("select content from t_photo where albumsid=@p0 and title=@p1", album, "日落 Sunset"));
            }
        }

        [Fact]
        public void AnAlbumAddedInAdminPhotoShowsItsCover()
        {
            using (var site = Admin())
            {
                // The Admin/Photo copy, which uses btUpoad and Button1.
                site.Get("Admin/Photo/PhotoAlbums_Add.aspx");
                site.PostBack(null, Fields("txtTitle", tag, "ddlClassID", "2"), "btUpoad", fileField: "file1", fileName: "cover.jpg", file: Jpeg());
                site.PostBack(null, null, "Button1");
                string fname = SiteClient.Sql("select fname from t_photoAlbums where title=@p0", tag).ToString();
                // The cover's path on the page lies under sites/elravel/upload/ and ends in the
                // stored fname. Regex.Escape keeps the dots in fname literal.
                string cover = Regex.Match(site.Html, "<img src='(sites/elravel/upload/[^']+/" + Regex.Escape(fname) + ")'").Groups[1].Value;
                // The served cover has as many bytes as the uploaded JPEG.
                Assert.Equal(Jpeg().Length, site.GetBytes(cover).Length);
                Assert.Contains("/" + fname + "'", site.Get("PhotoAlbums.aspx?classid=2"));
            }
        }

        [Fact]
        public void DeleteAPhotoThenAnAlbumWithItsPhotos()
        {
            int album = Convert.ToInt32(SiteClient.Sql("insert into t_photoAlbums (title, classid) values (@p0, 2); select @@IDENTITY", tag));
            // Two photos are seeded with empty file names so that only the rows matter.
            SiteClient.Sql("insert into t_photo (albumsid, title, fname, filepath) values (@p0, @p1, '', '')", album, tag + "1");
            SiteClient.Sql("insert into t_photo (albumsid, title, fname, filepath) values (@p0, @p1, '', '')", album, tag + "2");
            using (var site = Admin())
            {
                site.Get("photo_add.aspx?albumsid=" + album + "&title=" + tag);
                // Deletes photo 1 and keeps photo 2.
                site.PostBack(null, null, eventTarget: site.InRow(tag + "1", "lkDel"));
                Assert.DoesNotContain(tag + "1", site.Html);
                Assert.Contains(tag + "2", site.Html);

                site.Get("photo_list.aspx?ChannelID=2");
                // Deleting the album from the list also removes its remaining photo rows.
                site.PostBack(null, null, eventTarget: site.InRow(tag, "lkDel"));
                Assert.DoesNotContain(tag, site.Html);
                Assert.Equal(0, Convert.ToInt32(SiteClient.Sql("select count(*) from t_photo where albumsid=@p0", album)));
            }
        }

        [Fact]
        public void AlbumListShowsTwelveAlbumsAPageAndPagesToTheRest()
        {
            // Inserts 13 albums, tag0 to tag12. tag0, the first inserted, is expected on page 2
            // and not on page 1. The < after it keeps tag10 to tag12 from matching.
            for (int i = 0; i <= 12; i++) SiteClient.Sql("insert into t_photoAlbums (title) values (@p0)", tag + i);
            using (var site = Admin())
            {
                Assert.DoesNotContain(tag + "0<", site.Get("photo_list.aspx"));
                // The last two arguments are an event target and an event argument; AspNetPager1
                // with "2" asks for page two.
                Assert.Contains(tag + "0<", site.PostBack(null, null, null, "AspNetPager1", "2"));
            }
        }

        [Fact]
        public void AddListAndDeleteASlide()
        {
            using (var site = Admin())
            {
                site.Get("manager/m_slide_add.aspx");
                // A blank order with no picture does not bring up the error page.
                Assert.DoesNotContain("抱歉！在访问以下页面时可能发生了错误", site.PostBack(null, Fields("txtTitle", tag, "txtOrderid", ""), "btAdd"));
                // A full slide with an address, order 1 and a picture.
                site.PostBack(null, Fields("txtTitle", tag, "txtLinkurl", "http://127.0.0.1/", "txtOrderid", "1"), "btAdd",
                    fileField: "file1", fileName: "slide.jpg", file: Jpeg());
                Assert.Equal("/manager/m_slide_t.aspx", site.Url.AbsolutePath);
                Assert.Contains(tag, site.Html);
                // Backslashes in the stored path become slashes, so the path can be used as a URL.
                string picture = SiteClient.Sql("select picurl from blog_slide where title=@p0", tag).ToString().Replace('\\', '/');
                // The list shows the picture at ../ plus the stored path.
                Assert.Contains("src='../" + picture + "'", site.Html);
                // Fetched with a separate HttpClient against Root, and compared by length with the
                // uploaded bytes.
                Assert.Equal(Jpeg().Length, new System.Net.Http.HttpClient().GetByteArrayAsync(new Uri(SiteClient.Root, picture)).Result.Length);

                // Deletes the slide through its row link.
                site.PostBack(null, null, eventTarget: site.InRow(tag, "lkDel"));
                Assert.DoesNotContain(tag, site.Html);
            }
        }

        [Fact]
        public void TheSecondSlideFormTakesABlankOrderAndKeepsEachPictureInItsOwnFile()
        {
            using (var site = Admin())
            {
                // First a blank order, then order 2.
                foreach (string order in new[] { "", "2" })
                {
                    site.Get("manager/m_slide_modify.aspx");
                    // The modify page opened without an id is used to add.
                    site.PostBack(null, Fields("txtTitle", tag + order, "txtOrderid", order), "btAdd", fileField: "file1", fileName: "slide.jpg", file: Jpeg());
                    Assert.Equal("/manager/m_slide_t.aspx", site.Url.AbsolutePath);
                }
                // The two slides stored different picture paths.
                Assert.NotEqual(SiteClient.Sql("select picurl from blog_slide where title=@p0", tag), SiteClient.Sql("select picurl from blog_slide where title=@p0", tag + "2"));
                // The slides are removed straight from blog_slide.
                SiteClient.Sql("delete from blog_slide where title like @p0", tag + "%");
            }
        }

        [Fact]
        public void AddAPollRenameItAndSeeItInThePublicPoll()
        {
            using (var site = Admin())
            {
                site.Get("manager/vote_add.aspx");
                // Options are separated by |.
                site.PostBack(null, Fields("txtTitle", tag, "txtContent", "红|黄|蓝"), "btAdd");
                Assert.Equal("/manager/vote_list.aspx", site.Url.AbsolutePath);
                Assert.Contains(tag, site.Html);
                // one count of 0 for each option
                Assert.Equal("0|0|0", SiteClient.Sql("select votenum from t_vote where votetitle=@p0", tag));

                // The id is read from t_vote and passed to the modify form.
                site.Get("manager/vote_add.aspx?action=modify&id=" + Id("select id from t_vote where votetitle=@p0", tag));
                // btmodify saves the rename.
                site.PostBack(null, Fields("txtTitle", tag + "r"), "btmodify");
                Assert.Contains(tag + "r", site.Html);

                // The public page shows the renamed poll and its options.
                string poll = site.Get("index.aspx");
                Assert.Contains(tag + "r", poll);
                Assert.Contains(">黄<", poll);
            }
        }

        [Fact]
        public void ThePollModifyFormShowsThePollAndDeleteRemovesIt()
        {
            using (var site = Admin())
            {
                foreach (string s in new[] { "a", "b" })
                {
                    site.Get("manager/vote_add.aspx");
                    // Two polls, each with two options.
                    site.PostBack(null, Fields("txtTitle", tag + s, "txtContent", s + "1|" + s + "2"), "btAdd");
                }
                site.Get("manager/vote_add.aspx?action=modify&id=" + Id("select id from t_vote where votetitle=@p0", tag + "a"));
                // FormOf reads the form's field values; the modify form shows title and options.
                Assert.Equal(tag + "a", SiteClient.FormOf(site.Html)["txtTitle"]);
                Assert.Equal("a1|a2", SiteClient.FormOf(site.Html)["txtContent"]);

                site.Get("manager/vote_list.aspx");
                site.PostBack(null, null, eventTarget: site.InRow(tag + "b", "lkDel"));
                Assert.DoesNotContain(tag + "b", site.Html);
                Assert.Contains(tag + "a", site.Html);
                // The public page no longer shows b.
                Assert.DoesNotContain(tag + "b", site.Get("index.aspx"));
                // Html still holds the index page just fetched, which shows a.
                Assert.Contains(tag + "a", site.Html);
            }
        }

        [Fact]
        public void BrowseTheTemplateFolders()
        {
            using (var site = Admin())
            {
                site.Get("Admin/template_list.aspx");
                // The address of the link to the Photo folder in the Admin listing.
                string photo = Regex.Match(site.Html, "<a href=\"(template_list.aspx\\?path=[^\"]+)\">Photo</a>").Groups[1].Value;
                // The Photo folder's listing includes PhotoAlbums_Add.aspx.
                Assert.Contains("PhotoAlbums_Add.aspx", site.Get("Admin/" + HttpUtility.HtmlDecode(photo)));
                // 返回上级 climbs from Admin/Photo to the web root and on above it, where the web root is a folder
                for (int i = 0; i < 3; i++)
                    site.Get("Admin/" + HttpUtility.HtmlDecode(Regex.Match(site.Html, "<a href=\"(template_list.aspx\\?path=[^\"]+)\"><img[^>]*返回上级").Groups[1].Value));
                Assert.Contains(">Web</a>", site.Html);

                // the current place links each of its folders, one whose name holds an & too
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), tag + "&x")).FullName;
                File.WriteAllText(Path.Combine(folder, tag + ".txt"), "");
                try
                {
                    // The path is escaped into the query string.
                    site.Get("Admin/template_list.aspx?path=" + Uri.EscapeDataString(folder));
                    // The folder's link is read by its name and HTML-decoded before it is
                    // followed.
                    site.Get("Admin/" + HttpUtility.HtmlDecode(Regex.Match(site.Html, "<a href=\"(template_list.aspx\\?path=[^\"]+)\">" + tag).Groups[1].Value));
                    Assert.Contains(tag + ".txt", site.Html);
                }
                finally { Directory.Delete(folder, true); }
            }
        }

        [Fact]
        public void OpenEditAndSaveACjTemplate()
        {
            using (var site = Admin())
            {
                site.Get("manager/template_add.aspx");
                // Choosing a template posts back with ddlTemplate as the event target.
                site.PostBack(null, Fields("ddlTemplate", "头部模版"), eventTarget: "ddlTemplate");
                // Keeps the original text so that finally can restore it.
                string original = SiteClient.FormOf(site.Html)["content5"];
                Assert.Contains("themes.cj.ascx.head", original);
                try
                {
                    // Saves the text with a marker comment added.
                    site.PostBack(null, Fields("content5", original + "<!-- " + tag + " -->"), "Button1");
                    site.PostBack(null, Fields("ddlTemplate", "首页模版"), eventTarget: "ddlTemplate");
                    // Switching to another template and back shows the saved marker.
                    site.PostBack(null, Fields("ddlTemplate", "头部模版"), eventTarget: "ddlTemplate");
                    Assert.Contains("<!-- " + tag + " -->", SiteClient.FormOf(site.Html)["content5"]);
                }
                finally
                {
                    // Restores the original even when the check fails.
                    site.PostBack(null, Fields("content5", original), "Button1");
                }
            }
        }

        [Fact]
        public void TheColumnTagIsGeneratedAndItsPreviewListsTheSubcolumns()
        {
            // One past the largest ClassID, used for the row inserted next. Its OrderID is minus
            // the current seconds mod 10^9; for example 123456789 gives -123456789.
            int id = Convert.ToInt32(SiteClient.Sql("select max(ClassID)+1 from t_class"));
            // ordered first among the columns under 2
            SiteClient.Sql("insert into t_class (ClassID, ChannelID, ClassName, ParentID, ParentPath, OrderID) values (@p0, 2, @p1, 2, '0,2', @p2)",
                id, tag, -(int)(DateTime.UtcNow.Ticks / 10000000 % 1000000000));
            using (var site = Admin())
            {
                site.Get("manager/Label2_list.aspx");
                // Builds a Column tag with a count of 10.
                site.PostBack(null, Fields("ddlType", "Column", "ddlCount", "10"), "btBuild");
                // TextBox1 holds the exact tag for ClassID 2.
                Assert.Equal("<LORVONIX:Column runat=server ID='column1' DisplayItemCount=10 ClassID=2><ItemTemplate>"
                    + "<A href=list.aspx?classid=<%# Eval(\"classid\")%> target='_self'><%# Eval(\"classname\")%></A></ItemTemplate></LORVONIX:Column>",
                    SiteClient.FormOf(site.Html)["TextBox1"]);
                // The preview is taken from its heading on. If the heading is missing, IndexOf
                // gives -1 and Substring throws.
                string preview = site.Html.Substring(site.Html.IndexOf("预览</h4>"));
                // The preview lists the new sub-column and not the text >新闻<.
                Assert.Contains("classid=" + id + "'", preview);
                Assert.DoesNotContain(">新闻<", preview);
            }
        }

        [Fact]
        public void TheTagTemplateAndColumnEditPagesOpenWithAnEmptyChannelID()
        {
            // Each page opened with an empty ChannelID must not show the error page.
            using (var site = Admin())
                foreach (string page in new[] { "manager/Label2_list", "manager/Label_list", "manager/template_add", "manager/class_modify", "manager/class_add", "Admin/class_add" })
                    Assert.DoesNotContain("抱歉！在访问以下页面时可能发生了错误", site.Get(page + ".aspx?ChannelID="));
        }

        [Fact]
        public void TheArticleTagsAreGeneratedAndTheirPreviewsListTheArticlesOfTheColumn()
        {
            int column = Convert.ToInt32(SiteClient.Sql("select max(ClassID)+1 from t_class"));
            // A top-level column in channel 1.
            SiteClient.Sql("insert into t_class (ClassID, ChannelID, ClassName, ParentID, ParentPath) values (@p0, 1, @p1, 0, '0')", column, tag);
            // An article in that column with ischeck set to 1.
            SiteClient.Sql("insert into t_article (title, classid, ischeck) values (@p0, @p1, 1)", tag + "a", column);
            using (var site = Admin())
            {
                site.Get("sample/sample.aspx");
                // btLabel builds the Article tag for the column with a count of 5.
                site.PostBack(null, Fields("ddlClassID", column.ToString(), "ddlCount", "5"), "btLabel");
                Assert.Contains("<FLYCMS:Article ID=\"Article1\" runat=\"server\" ClassID=" + column + " DisplayItemCount=5 Flash=0 IsTop=0 Commend=0 Head=0 Orders=\"new\">",
                    SiteClient.FormOf(site.Html)["txtContents"]);
                // The preview lists the article.
                site.PostBack(null, null, "btpriview");
                Assert.Contains(">" + tag + "a</a>", site.Html);

                // btstaticlabel builds the static form of the tag in txtContents0.
                site.PostBack(null, null, "btstaticlabel");
                Assert.StartsWith("{SPM:article ClassID=" + column + " SpecialID=0 Count=5 Flash=0 IsTop=0 Commend=0 Head=0 Orders=\"new\"}",
                    SiteClient.FormOf(site.Html)["txtContents0"]);
                site.PostBack(null, null, "btstaticpriview");
                // The static preview, found after its marker, also lists the article.
                Assert.Contains(tag + "a</a>", site.Html.Substring(site.Html.IndexOf("staticpreview")));
            }
        }

        [Fact]
        public void TheHelpPageRedirectsAndShowsItsCapabilityLines()
        {
            using (var site = Admin())
            {
                site.Get("Admin/Admin_Help.aspx?url=" + Uri.EscapeDataString("../manager/CopyRight.aspx"));
                Assert.Equal("/manager/CopyRight.aspx", site.Url.AbsolutePath);
                string other = Root.Host == "localhost" ? "127.0.0.1" : "localhost"; // the same pages under another site's address
                // An absolute address under the other host name leaves the browser on the help
                // page at Root's host.
                site.Get("Admin/Admin_Help.aspx?url=" + Uri.EscapeDataString("http://" + other + ":" + Root.Port + "/manager/CopyRight.aspx"));
                Assert.Equal(Root.Host + "/Admin/Admin_Help.aspx", site.Url.Host + site.Url.AbsolutePath);
                // The capability line for ADODB.RecordSet reads either 支持 or 不支持.
                Assert.Matches("ADODB.RecordSet）</td><td>(不)?支持</td>", site.Get("Admin/Admin_Help.aspx"));
            }
        }

        [Fact]
        public void WebForm1RunsTheStatementAndShowsItsRowCount()
        {
            using (var site = Admin())
            {
                site.Get("WebForm1.aspx");
                // The page starts with the number of rows the statement returned, 2 for
                // ClassID<=2.
                site.PostBack(null, Fields("TextBox1", "select * from t_class where ClassID<=2"), "Button1");
                Assert.StartsWith("2", site.Html);
            }
        }

        [Fact]
        public void AnonymousPostToWebForm1IsSentToTheLoginPageAndRunsNothing()
        {
            // Seeds a book row that the anonymous post tries to delete.
            SiteClient.Sql("insert into book (qx, liuyantitle, liuyangcontent) values (0, @p0, 'x')", tag);
            using (var site = Admin())
            using (var anonymous = new SiteClient())
            {
                site.Get("WebForm1.aspx");
                // The anonymous client takes the admin's copy of the form so it has a page to post
                // from.
                anonymous.Html = site.Html;
                anonymous.PostBack("WebForm1.aspx", Fields("TextBox1", "delete from book where liuyantitle='" + tag + "'"), "Button1");
                // The post is sent to the manager login page.
                Assert.Equal("/manager/login.aspx", anonymous.Url.AbsolutePath);
            }
            // The book row is still there.
            Assert.Equal(1, Convert.ToInt32(SiteClient.Sql("select count(*) from book where liuyantitle=@p0", tag)));
            // Removes the seeded row.
            SiteClient.Sql("delete from book where liuyantitle=@p0", tag);
        }
    }
}
