using System;

// The tests share one running site and database: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WelvaVan.CMS.Tests
{
    /// <summary>After each test, removes the columns and articles made since the tests began, so that publishing
    /// every column, which stops at a broken one, sees only well-formed columns.</summary>
    public abstract class CleanDatabase : IDisposable
    {
        static readonly int lastClass = Convert.ToInt32(SiteClient.Sql("select isnull(max(ClassID), 0) from t_class"));
        static readonly int lastArticle = Convert.ToInt32(SiteClient.Sql("select isnull(max(id), 0) from t_article"));

        static CleanDatabase() { }

        public void Dispose()
        {
            SiteClient.Sql("delete from t_class where ClassID > @p0", lastClass);
            SiteClient.Sql("delete from t_article where id > @p0", lastArticle);
        }
    }
}
