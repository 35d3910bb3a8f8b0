/*
 * Exposes the configured BasePath as basepath for the footer markup, alongside a friend link
 * control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WelvaVan.CMS.Web.themes.velberia2.ascx
{
	/// <summary>
	///		foot 的摘要说明。
	/// </summary>
	public class foot : System.Web.UI.UserControl
	{
		public string basepath="";
		protected WelvaVan.CMS.Controls.FriendLink friendlink1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath=WelvaVan.CMS.Config.SysConfig.BasePath;
		}

	}
}
