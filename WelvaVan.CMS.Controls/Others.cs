/*
 * Small Repeater lists for specials, photo albums and friend links, each filled from one table
 * returned by a data class. Special passes "0" for an unset SpecialID and "10" for an unset
 * DisplayItemCount. Photo passes an empty condition to GetList, and FriendLink passes ispass=1.
 * FriendLinkList adds nothing to FriendLink.
 */
using System.Data;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Controls
{
	/// <summary>
	/// 专题列表（SpecialID 为 "0" 或未指定时列出全部专题）
	/// </summary>
	public class Special : TemplatedList
	{
		public string SpecialID { get; set; }
		public string DisplayItemCount { get; set; }

		protected override DataTable GetRows()
		{
			return new sT_Special().GetInfo(SpecialID ?? "0", "", DisplayItemCount ?? "10").Tables[0];
		}
	}

	/// <summary>
	/// 相册列表
	/// </summary>
	public class Photo : TemplatedList
	{
		protected override DataTable GetRows()
		{
			return new st_photoAlbums().GetList("").Tables[0];
		}
	}

	/// <summary>
	/// 友情链接（已审核的）
	/// </summary>
	public class FriendLink : TemplatedList
	{
		protected override DataTable GetRows()
		{
			return new st_links().GetList("ispass=1").Tables[0];
		}
	}

	/// <summary>
	/// 友情链接列表
	/// </summary>
	public class FriendLinkList : FriendLink
	{
	}
}
