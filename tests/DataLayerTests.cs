using System;
using System.Data;
using System.Data.SqlClient;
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
            foreach (var type in typeof(sCommon).Assembly.GetTypes())
                if (type.GetField("sqlConnectionString", BindingFlags.Public | BindingFlags.Static) != null)
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
    }

    /// <summary>
    /// The data layer's own classes against the database the site uses (the SQL Server stand-in started by
    /// ./start.sh): paging, the column tree, articles of a column and its descendants, and errors.
    /// </summary>
    public class DataLayerTests : CleanDatabase
    {
        readonly string tag = "dl" + Guid.NewGuid().ToString("N").Substring(0, 8);

        static int Count(string sql)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(sCommon.sqlConnectionString, CommandType.Text, sql));
        }

        static int ClassId()
        {
            // a class id that no column uses: articles filed under it are this test's alone
            return new Random().Next(1000000, 2000000000);
        }

        int AddColumn(int parentId)
        {
            var c = new mt_class { ChannelID = 1, ClassName = tag, ClassType = 1, ParentID = parentId, ClassDir = tag + parentId,
                ListPageTemplate = "sites/{SiteDir}/templates/list.html", ContentPageTemplate = "sites/{SiteDir}/templates/content.html", ContentPageFormat = "{ID}" };
            new st_class().Insert(c);
            return c.ClassID;
        }

        [Fact]
        public void PagedListByIndexFieldCountsAllRowsAndPagesThemWithOrWithoutWhere()
        {
            int a = ClassId(), b = a + 1;
            var articles = new st_article();
            var ids = new int[5];
            for (int i = 0; i < 5; i++) ids[i] = articles.Add(new mt_article { Title = tag + i, ClassID = i < 3 ? a : b });
            var common = new sCommon();

            int records = 0, pages = 0;
            var first = common.GetListPage("id", "*", "t_article where classid=" + a + " or classid=" + b, "order by id desc", 2, 1, ref records, ref pages);
            Assert.Equal(5, records);
            Assert.Equal(3, pages);
            Assert.Equal(new[] { ids[4], ids[3] }, new[] { (int)first.Tables[0].Rows[0]["id"], (int)first.Tables[0].Rows[1]["id"] });
            var last = common.GetListPage("id", "*", "t_article where classid=" + a + " or classid=" + b, "order by id desc", 2, 3, ref records, ref pages);
            Assert.Equal(ids[0], (int)Assert.Single(last.Tables[0].Rows.Cast<DataRow>())["id"]);

            SqlHelper.ExecuteNonQuery(sCommon.sqlConnectionString, CommandType.Text, "insert into t_post (filename) values (@f)", new SqlParameter("@f", tag));
            int all = 0, allPages = 0;
            var whole = common.GetListPage("PostID", "*", "t_post", "order by PostID desc", 1000, 1, ref all, ref allPages);
            Assert.Equal(Count("select count(*) from t_post"), all);
            Assert.Equal(tag, whole.Tables[0].Rows[0]["filename"]);
            Assert.Equal((all + 999) / 1000, allPages);
        }

        [Fact]
        public void PagedListByTableCountsOnlyWhenAskedAndSortsDescending()
        {
            var keywords = new st_keyword();
            for (int i = 0; i < 3; i++) keywords.Add(new mt_keyword { KeyWord = tag + i });
            var common = new sCommon();

            int rows = 0;
            var first = common.GetListPage("t_keyword", "KeyID", "*", true, "KeyWord like '" + tag + "%'", ref rows, 2, 1);
            Assert.Equal(3, rows);
            Assert.Equal(new object[] { tag + 2, tag + 1 }, new[] { first.Tables[0].Rows[0]["KeyWord"], first.Tables[0].Rows[1]["KeyWord"] });
            var second = common.GetListPage("t_keyword", "KeyID", "*", true, "KeyWord like '" + tag + "%'", ref rows, 2, 2);
            Assert.Single(second.Tables);
            Assert.Equal(tag + 0, Assert.Single(second.Tables[0].Rows.Cast<DataRow>())["KeyWord"]);
        }

        [Fact]
        public void SubColumnTakesItsPlaceUnderTheParent()
        {
            int parent = AddColumn(0);
            int sub = AddColumn(parent);
            int grandchild = AddColumn(sub);
            var classes = new st_class();
            Func<int, DataRow> row = id => classes.GetListByID(id.ToString()).Tables[0].Rows[0];
            DataRow p = row(parent), s = row(sub), g = row(grandchild);

            Assert.Equal("0", p["ParentPath"]);
            Assert.Equal("0," + parent + "," + sub + ",", s["ParentPath"]);
            Assert.Equal("0," + parent + "," + sub + "," + grandchild + ",", g["ParentPath"]);
            Assert.Equal(new object[] { 1, 2 }, new[] { s["Depth"], g["Depth"] });
            Assert.Equal(new[] { p["RootID"], p["RootID"] }, new[] { s["RootID"], g["RootID"] });
            Assert.Equal(new object[] { 1, 1 }, new[] { p["Child"], s["Child"] });
        }

        [Fact]
        public void ArticlesOfAColumnAndItsDescendantsAreAddedChangedAuditedCountedAndDeleted()
        {
            int parent = AddColumn(0), sub = AddColumn(parent);
            var articles = new st_article();
            int own = articles.Add(new mt_article { Title = tag, ClassID = parent });
            int child1 = articles.Add(new mt_article { Title = tag + "a", ClassID = sub });
            int child2 = articles.Add(new mt_article { Title = tag + "b", ClassID = sub });
            Assert.Equal(3, articles.GetCount(parent.ToString()));
            Assert.Equal(2, articles.GetCount(sub.ToString()));

            articles.Update(new mt_article { Title = tag + "new", ClassID = parent, Content = "正文" }, own);
            DataRow row = articles.GetList("id=" + own).Tables[0].Rows[0];
            Assert.Equal(tag + "new", row["title"]);
            Assert.Equal("正文", row["content"]);
            Assert.IsType<DateTime>(row["addtime"]);

            articles.UpdateCheck(child1, 1);
            Assert.Equal(1, articles.GetList("id=" + child1).Tables[0].Rows[0]["ischeck"]);
            articles.UpdateCheck(child1, 0);
            Assert.Equal(0, articles.GetList("id=" + child1).Tables[0].Rows[0]["ischeck"]);

            articles.Delete(child2);
            Assert.Empty(articles.GetList("id=" + child2).Tables[0].Rows);
            Assert.Equal(2, articles.GetCount(parent.ToString()));
        }

        [Fact]
        public void FailingStatementSurfacesAsSqlException()
        {
            var e = Assert.Throws<SqlException>(() => new sCommon().GetSql("select * from t_no_such_table"));
            Assert.Contains("t_no_such_table", e.Message);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
