/*
 * Checks the Article and Column list controls. Each test inserts its own columns, and articles
 * where needed, through the data layer. It then binds a control and collects the row behind each
 * bound item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelvaVan.CMS.Controls;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
using Xunit;

namespace WelvaVan.CMS.Tests
{
    public class ControlTests : CleanDatabase
    {
        /// <summary>
        /// The handler is attached before Bind so it captures each item's DataItem as a
        /// DataRowView, in bind order.
        /// </summary>
        static List<DataRowView> Rows(TemplatedList list)
        {
            var rows = new List<DataRowView>();
            list.ItemDataBound += (s, e) => rows.Add((DataRowView)e.Item.DataItem);
            list.Bind();
            return rows;
        }

        /// <summary>
        /// Puts the column in channel 1 under parentId, where 0 makes a top column. The caller
        /// reads ClassID from the returned model, so Insert must fill it in.
        /// </summary>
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

            // With Flash="1" only "flash" and "both" match. Sorting the ids descending makes the
            // assertion independent of bind order.
            var ids = Rows(new Article { ClassID = classId.ToString(), Flash = "1", DisplayItemCount = "10" }).Select(r => Convert.ToInt32(r["id"]));
            Assert.Equal(new[] { both, flash }, ids.OrderByDescending(i => i));
            // Adding Commend="1" leaves only "both", which carries both flags.
            Assert.Single(Rows(new Article { ClassID = classId.ToString(), Flash = "1", Commend = "1", DisplayItemCount = "10" }));
            // With no flag filter all three articles qualify, so a single row shows that
            // DisplayItemCount="1" caps the list.
            Assert.Single(Rows(new Article { ClassID = classId.ToString(), DisplayItemCount = "1" }));
        }

        [Fact]
        public void ColumnBindsTheSubColumnsUpToItsCount()
        {
            int parent = NewClass(0).ClassID;
            int[] children = { NewClass(parent).ClassID, NewClass(parent).ClassID, NewClass(parent).ClassID };
            // The grandchild under the first child must not be bound: only the three direct
            // sub-columns are expected.
            NewClass(children[0]);

            var all = Rows(new Column { ClassID = parent.ToString(), DisplayItemCount = "10" }).Select(r => Convert.ToInt32(r["classid"]));
            Assert.Equal(children, all.OrderBy(i => i));
            Assert.Equal(2, Rows(new Column { ClassID = parent.ToString(), DisplayItemCount = "2" }).Count);
        }
    }
}
