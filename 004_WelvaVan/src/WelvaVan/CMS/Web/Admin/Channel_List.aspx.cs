using System;
using System.Web.UI.WebControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.Admin
{
	/// <summary>
	/// Channel_List: the channels, listed through st_Channel (Channel_Add sends the user here).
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
