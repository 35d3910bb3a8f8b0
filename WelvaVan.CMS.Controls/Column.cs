/*
 * Lists the child columns of ClassID through st_class, at most DisplayItemCount of them with "10"
 * as the default. With no ClassID it binds an empty table, so no items render.
 */
using System.Data;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Controls
{
	/// <summary>
	/// 栏目列表：ClassID 的下级栏目，最多 DisplayItemCount 个
	/// </summary>
	public class Column : TemplatedList
	{
		public string ClassID { get; set; }
		public string DisplayItemCount { get; set; }

		protected override DataTable GetRows()
		{
			if (string.IsNullOrEmpty(ClassID))
			{
				return new DataTable();
			}
			return new st_class().GetList("child", ClassID, DisplayItemCount ?? "10").Tables[0];
		}
	}
}
