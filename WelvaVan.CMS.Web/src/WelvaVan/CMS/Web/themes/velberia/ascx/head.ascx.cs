/*
 * Exposes the configured BasePath as basepath so the header markup can build links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WelvaVan.CMS.Web.themes.velberia.ascx
{
	/// <summary>
	///		head 的摘要说明。
	/// </summary>
	public class head : System.Web.UI.UserControl
	{
		public string basepath="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath=WelvaVan.CMS.Config.SysConfig.BasePath;
		}
	}
}
