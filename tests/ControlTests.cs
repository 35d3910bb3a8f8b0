using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using WelvaVan.CMS.Controls;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using Wuqi.Webdiyer;
using Xunit;

namespace WelvaVan.CMS.Tests
{
    public class ControlTests : CleanDatabase
    {
        class LoadedPager : AspNetPager
        {
            public HttpContext Request;
            protected override HttpContext Context { get { return Request; } }
            public void Load() { OnLoad(EventArgs.Empty); }
        }

        static LoadedPager Pager(List<int> changes)
        {
            var pager = new LoadedPager { RecordCount = 45, PageSize = 20 };
            pager.PageChanged += (s, e) => changes.Add(pager.CurrentPageIndex);
            return pager;
        }

        [Fact]
        public void PagerCountsPagesAndMovesOnClick()
        {
            var changes = new List<int>();
            var pager = Pager(changes);
            Assert.Equal(3, pager.PageCount);
            pager.RaisePostBackEvent("2");
            pager.RaisePostBackEvent("9");
            Assert.Equal(new[] { 2, 3 }, changes);
        }

        [Fact]
        public void PagerWithUrlPagingRaisesThePageOfTheQuery()
        {
            // a new HttpRequest turns Mono's configuration to the web site's: keep that out of this domain
            AppDomain domain = AppDomain.CreateDomain("pager", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(LoadPagerWithQuery);
                Assert.Equal("2", domain.GetData("changes"));
            }
            finally { AppDomain.Unload(domain); }
        }

        static void LoadPagerWithQuery()
        {
            var changes = new List<int>();
            var pager = Pager(changes);
            pager.UrlPaging = true;
            pager.Request = new HttpContext(new HttpRequest("list.aspx", "http://127.0.0.1/list.aspx", "id=1&page=2"), new HttpResponse(TextWriter.Null));
            pager.Load();
            AppDomain.CurrentDomain.SetData("changes", string.Join(",", changes));
        }

        static List<DataRowView> Rows(TemplatedList list)
        {
            var rows = new List<DataRowView>();
            list.ItemDataBound += (s, e) => rows.Add((DataRowView)e.Item.DataItem);
            list.Bind();
            return rows;
        }

        static mt_class NewClass(int parentId)
        {
            var model = new mt_class { ChannelID = 1, ClassName = "t" + parentId, ParentID = parentId, MaxPerPage = 20 };
            new st_class().Insert(model);
            return model;
        }

        [Fact]
        public void ArticleBindsTheFlaggedArticlesOfItsColumnUpToItsCount()
        {
            int classId = NewClass(0).ClassID;
            var dal = new st_article();
            int plain = dal.Add(new mt_article { Title = "plain", ClassID = classId, IsCheck = 1 });
            int flash = dal.Add(new mt_article { Title = "flash", ClassID = classId, IsCheck = 1, Flash = 1 });
            int both = dal.Add(new mt_article { Title = "both", ClassID = classId, IsCheck = 1, Flash = 1, Commend = 1 });

            var ids = Rows(new Article { ClassID = classId.ToString(), Flash = "1", DisplayItemCount = "10" }).Select(r => Convert.ToInt32(r["id"]));
            Assert.Equal(new[] { both, flash }, ids.OrderByDescending(i => i));
            Assert.Single(Rows(new Article { ClassID = classId.ToString(), Flash = "1", Commend = "1", DisplayItemCount = "10" }));
            Assert.Single(Rows(new Article { ClassID = classId.ToString(), DisplayItemCount = "1" }));
        }

        [Fact]
        public void ColumnBindsTheSubColumnsUpToItsCount()
        {
            int parent = NewClass(0).ClassID;
            int[] children = { NewClass(parent).ClassID, NewClass(parent).ClassID, NewClass(parent).ClassID };
            NewClass(children[0]);

            var all = Rows(new Column { ClassID = parent.ToString(), DisplayItemCount = "10" }).Select(r => Convert.ToInt32(r["classid"]));
            Assert.Equal(children, all.OrderBy(i => i));
            Assert.Equal(2, Rows(new Column { ClassID = parent.ToString(), DisplayItemCount = "2" }).Count);
        }
    }
}
