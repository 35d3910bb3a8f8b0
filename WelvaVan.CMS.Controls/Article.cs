/*
 * Repeater lists of articles, fetched through st_article. Article turns its string properties into
 * query arguments. ClassID, SpecialID and the four flags go through ToInt, so empty or non-numeric
 * values become 0, and Orders and DisplayItemCount fall back to "new" and "10". RelationArticle
 * first fills a missing ClassID from the current article, then removes that article from the rows.
 */
using System.Data;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Controls
{
	/// <summary>
	/// 文章列表（与模板标签 {SPM:article} 相同的条件）；标志为 "1"/"0"，Orders 如 "new"。
	/// </summary>
	public class Article : TemplatedList
	{
		public string ClassID { get; set; }
		public string SpecialID { get; set; }
		public string Orders { get; set; }
		public string DisplayItemCount { get; set; }
		public string Flash { get; set; }
		public string IsTop { get; set; }
		public string Commend { get; set; }
		public string Head { get; set; }

		protected override DataTable GetRows()
		{
			// An unset flag and "0" are passed the same way, as 0; only text that parses as a
			// number, such as "1", changes the filter.
			return new st_article().GetArticle(ToInt(ClassID), ToInt(SpecialID), ToInt(IsTop), ToInt(Flash), ToInt(Commend), ToInt(Head), Orders ?? "new", DisplayItemCount ?? "10").Tables[0];
		}
	}

	/// <summary>
	/// 文章列表
	/// </summary>
	public class ArticleList : Article
	{
	}

	/// <summary>
	/// 相关文章：未指定 ClassID 时取当前文章（?id=）所在栏目的其他文章
	/// </summary>
	public class RelationArticle : Article
	{
		protected override DataTable GetRows()
		{
			// A missing or non-numeric ?id= gives 0. That skips the lookup, and the later
			// Select("id=0") removes only a row whose id is 0.
			int id = ToInt(Context.Request["id"]);
			if (string.IsNullOrEmpty(ClassID) && id > 0)
			{
				DataTable current = new st_article().GetList("id=" + id).Tables[0];
				if (current.Rows.Count > 0)
				{
					// This writes the property, so later binds of the same control see ClassID
					// already set and skip the lookup.
					ClassID = current.Rows[0]["classid"].ToString();
				}
			}
			DataTable dt = base.GetRows();
			// Select returns a separate array of rows, so removing them from the table during the
			// loop is allowed.
			foreach (DataRow dr in dt.Select("id=" + id))
			{
				dt.Rows.Remove(dr);
			}
			return dt;
		}
	}
}
