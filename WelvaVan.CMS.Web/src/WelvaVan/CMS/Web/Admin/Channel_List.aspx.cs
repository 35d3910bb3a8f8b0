/*
 * Binds what st_Channel.GetList returns for an empty condition to Repeater1 on every request,
 * postbacks included.
 */
using System;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.Admin
{
	/// <summary>
	/// 频道列表：由 st_Channel 列出各频道（Channel_Add 添加后转到这里）
	/// </summary>
	public class Channel_List : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		st_Channel dal = new st_Channel();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Repeater1.DataSource = dal.GetList("");
			Repeater1.DataBind();
		}
	}
}
