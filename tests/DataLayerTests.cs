/*
 * Runs the data layer's classes directly against the site's database. The tests cover paging,
 * keyword and announcement saves, column tree placement and flags, ad places, specials, channels,
 * comments, photo albums with the watermark, and article counts that include descendant columns. A
 * module initializer forces the data layer's static constructors before any test runs, so every
 * class already holds its connection string. Each test names its rows with its own random tag, so
 * rows left by other tests or earlier runs fall outside its filters.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using Xunit;

namespace WelvaVan.CMS.Tests
{
    static class DataLayerSettings
    {
        /// <summary>The data layer keeps SQLConnString (tests/App.config) in static fields: they are read here, when the
        /// test assembly loads, since on Mono a test that touches System.Web (HttpUtility, HttpContext) swaps in the
        /// web configuration, which no longer shows the test assembly's appSettings.</summary>
        [ModuleInitializer]
        internal static void ReadConnectionStrings()
        {
            // Only types with a public static sqlConnectionString field are touched.
            // RunClassConstructor runs a static constructor at most once, so a later first use
            // keeps the value read here.
            foreach (var type in typeof(sCommon).Assembly.GetTypes())
                if (type.GetField("sqlConnectionString", BindingFlags.Public | BindingFlags.Static) != null)
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
    }

    /// <summary>
    /// The data layer's own classes against the database the site uses (the SQL Server stand-in started by
    /// ./start.sh): paging, the column tree, the article count of a column with its descendants, keywords, announcements,
    /// ad places, specials, channels, comments and photos.
    /// </summary>
    public class DataLayerTests : CleanDatabase
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own tag: "dl" followed
        /// by 8 hex digits.
        /// </summary>
        readonly string tag = "dl" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Makes the directory unique from the tag plus parentId, so sibling and nested columns
        /// don't collide. Returns the ClassID that Insert leaves on the model.
        /// </summary>
        int AddColumn(int parentId)
        {
            var c = new mt_class { ChannelID = 1, ClassName = tag, ClassType = 1, ParentID = parentId, ClassDir = tag + parentId,
                ListPageTemplate = "sites/{SiteDir}/templates/list.html", ContentPageTemplate = "sites/{SiteDir}/templates/content.html", ContentPageFormat = "{ID}" };
            new st_class().Insert(c);
            return c.ClassID;
        }

        [Fact]
        public void PagedListByTableCountsOnlyWhenAskedAndSortsDescending()
        {
            var keywords = new st_keyword();
            for (int i = 0; i < 3; i++) keywords.Add(new mt_keyword { KeyWord = tag + i });
            var common = new sCommon();

            int rows = 0;
            // Page 1 of size 2 with the flag set to true fills the ref count with all 3 matches.
            // It returns tag2 then tag1, which shows the order is descending on KeyID.
            var first = common.GetListPage("t_keyword", "KeyID", "*", true, "KeyWord like '" + tag + "%'", ref rows, 2, 1);
            Assert.Equal(3, rows);
            Assert.Equal(new object[] { tag + 2, tag + 1 }, new[] { first.Tables[0].Rows[0]["KeyWord"], first.Tables[0].Rows[1]["KeyWord"] });
            // Page 2 holds what is left: the single row tag0, in a single result table.
            var second = common.GetListPage("t_keyword", "KeyID", "*", true, "KeyWord like '" + tag + "%'", ref rows, 2, 2);
            Assert.Single(second.Tables);
            Assert.Equal(tag + 0, Assert.Single(second.Tables[0].Rows.Cast<DataRow>())["KeyWord"]);
        }

        [Fact]
        public void AnAddedKeywordIsUpdated()
        {
            var keywords = new st_keyword();
            keywords.Add(new mt_keyword { KeyWord = tag });
            // The new id is looked up by the tagged keyword instead of being taken from Add.
            int id = Convert.ToInt32(keywords.GetList("KeyWord='" + tag + "'").Tables[0].Rows[0]["KeyID"]);
            // Update matches the row by KeyId and replaces KeyWord with the tag plus "u".
            keywords.Update(new mt_keyword { KeyId = id, KeyWord = tag + "u" });
            Assert.Equal(tag + "u", keywords.GetList("KeyID=" + id).Tables[0].Rows[0]["KeyWord"]);
        }

        [Fact]
        public void AnAnnouncementThatCannotBeSavedReportsTheError()
        {
            var placards = new st_placard();
            placards.Add(new mt_placard { Title = tag, Content = "notice", AddTime = DateTime.Now.ToString() });
            // Reuses the saved row's id, with no Content and an AddTime of "soon". The test
            // expects both Add and Update to let the SqlException reach the caller.
            var bad = new mt_placard { ID = Convert.ToInt32(placards.GetList("title='" + tag + "'").Tables[0].Rows[0]["ID"]), Title = tag, AddTime = "soon" };
            Assert.Throws<System.Data.SqlClient.SqlException>(() => placards.Add(bad));
            Assert.Throws<System.Data.SqlClient.SqlException>(() => placards.Update(bad));
        }

        [Fact]
        public void SubColumnTakesItsPlaceUnderTheParent()
        {
            int parent = AddColumn(0);
            int sub = AddColumn(parent);
            int grandchild = AddColumn(sub);
            var classes = new st_class();
            // GetListByID takes the id as text; its row is the first row of the first table.
            Func<int, DataRow> row = id => classes.GetListByID(id.ToString()).Tables[0].Rows[0];
            DataRow p = row(parent), s = row(sub), g = row(grandchild);

            // A top column's path is just "0". Below it, the path lists 0, each ancestor and the
            // column itself, each followed by a comma: parent 5 and sub 6 give "0,5,6,".
            Assert.Equal("0", p["ParentPath"]);
            Assert.Equal("0," + parent + "," + sub + ",", s["ParentPath"]);
            Assert.Equal("0," + parent + "," + sub + "," + grandchild + ",", g["ParentPath"]);
            // Depth counts levels below the top column, and RootID is shared by the whole tree.
            // Child is 1 for both parent and sub, since each has one direct sub-column.
            Assert.Equal(new object[] { 1, 2 }, new[] { s["Depth"], g["Depth"] });
            Assert.Equal(new[] { p["RootID"], p["RootID"] }, new[] { s["RootID"], g["RootID"] });
            Assert.Equal(new object[] { 1, 1 }, new[] { p["Child"], s["Child"] });
        }

        [Fact]
        public void ASubColumnComesAfterTheSubColumnsOfItsElderSibling()
        {
            int parent = AddColumn(0), elder = AddColumn(parent), nephew = AddColumn(elder), younger = AddColumn(parent);
            var classes = new st_class();
            // The younger sibling must sort after the elder's own child (the nephew), not merely
            // after the elder. That means OrderID follows the tree depth first.
            Assert.True(classes.GetModel(younger).OrderID > classes.GetModel(nephew).OrderID);
        }

        [Fact]
        public void ColumnFlagsAreStoredAsSet()
        {
            var c = new mt_class { ChannelID = 1, ClassName = tag, ClassDir = tag, ShowOnTop = 1, IsElite = 1, EnableComment = 1 };
            new st_class().Insert(c);
            var m = new st_class().GetModel(c.ClassID);
            // Only the three flags set on the model read back as 1. ShowOnIndex and CheckComment,
            // left unset, read back as 0.
            Assert.Equal(new[] { 1, 0, 1, 1, 0 }, new[] { m.ShowOnTop, m.ShowOnIndex, m.IsElite, m.EnableComment, m.CheckComment });
        }

        [Fact]
        public void AnAdPlaceIsReadByItsId()
        {
            var places = new sT_AdPlace();
            places.Add(new mT_AdPlace { BoardName = tag, FileName = tag + ".js" });
            // The id is read back with a direct query on the tagged name. The row is deleted once
            // checked.
            int id = Convert.ToInt32(SiteClient.Sql("select boardid from T_AdPlace where BoardName=@p0", tag));
            Assert.Equal(tag + ".js", places.GetModel(id).FileName);
            places.Delete(id);
        }

        [Fact]
        public void AddingASpecialReturnsItsId()
        {
            // Add's return value is the new SpecialID, which the query confirms by reading the
            // name back.
            int id = new sT_Special().Add(new mT_Special { SpecialName = tag });
            Assert.Equal(tag, SiteClient.Sql("select SpecialName from T_Special where SpecialID=@p0", id));
            new sT_Special().Delete(id);
        }

        [Fact]
        public void TheTopChannelsHaveTheColumnsOfTheChannelList()
        {
            var channels = new st_Channel();
            int id = channels.Add(new mt_Channel { ChannelName = tag, ListPageNames = tag + ".html" });
            // The new channel's row, fetched by a ChannelID filter, must carry ListPageNames as
            // saved.
            Assert.Equal(tag + ".html", channels.GetList(1, "ChannelID=" + id, "ChannelID").Tables[0].Rows[0]["listpagenames"]);
            channels.Delete(id);
        }

        [Fact]
        public void ACommentIsReadWithItsGrade()
        {
            // The comment row is inserted with plain SQL, and @@IDENTITY returns its id. GetModel
            // hands the grade back as the string "4".
            int id = Convert.ToInt32(SiteClient.Sql("insert into T_COMMENT (UserName, commentgrade) values (@p0, 4); select @@IDENTITY", tag));
            Assert.Equal("4", new st_Comment().GetModel(id).commentgrade);
            new st_Comment().Delete(id.ToString());
        }

        [Fact]
        public void APhotoSavedAfterLoadingKeepsItsCategoryName()
        {
            // The column really is spelled catagoryname. Loading the album and saving it unchanged
            // must leave the tagged category name in place.
            int id = Convert.ToInt32(SiteClient.Sql("insert into t_photoAlbums (title, classid, catagoryname) values (@p0, 2, @p0); select @@IDENTITY", tag));
            var albums = new st_photoAlbums();
            albums.Update(albums.GetModel(id));
            Assert.Equal(tag, SiteClient.Sql("select catagoryname from t_photoAlbums where id=@p0", id));
            albums.Delete(id);
        }

        [Fact]
        public void TheWatermarkIsDrawnOnThePhoto()
        {
            string dir = Path.Combine(Path.GetTempPath(), tag), photo = Path.Combine(dir, "p.png"), mark = Path.Combine(dir, "m.png");
            Directory.CreateDirectory(dir);
            // The photo is 200x200 and black; the mark is 40x40 and white. Both are saved as PNG
            // in a temp directory named by the tag.
            using (var b = new Bitmap(200, 200)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.Black); b.Save(photo, ImageFormat.Png); }
            using (var b = new Bitmap(40, 40)) { using (var g = Graphics.FromImage(b)) g.Clear(Color.White); b.Save(mark, ImageFormat.Png); }
            // The assertion then reads the photo's own file, not the third path. A nonzero red
            // value at (190,190), near the lower right corner, shows that white was drawn over the
            // black there.
            Assert.True(new st_photoAlbums().makewaterimage(photo, mark, Path.Combine(dir, "s.png")));
            using (var b = new Bitmap(photo)) Assert.NotEqual(0, b.GetPixel(190, 190).R);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ArticlesOfAColumnAreCountedWithThoseOfItsDescendants()
        {
            int parent = AddColumn(0), sub = AddColumn(parent);
            var articles = new st_article();
            articles.Add(new mt_article { Title = tag, ClassID = parent });
            articles.Add(new mt_article { Title = tag + "a", ClassID = sub });
            articles.Add(new mt_article { Title = tag + "b", ClassID = sub });
            // The parent's count is its own article plus the sub-column's two, giving 3. The
            // sub-column counts only its own 2.
            Assert.Equal(3, articles.GetCount(parent.ToString()));
            Assert.Equal(2, articles.GetCount(sub.ToString()));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declaring the attribute in this namespace lets the compiler honour [ModuleInitializer] when
    /// the target framework's library lacks the type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
