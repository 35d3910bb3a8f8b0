/*
 * Sets basepath from the site configuration on every load for the home page markup; the control
 * binds no data of its own.
 */
using System;
using System.Web;
using WelvaVan.CMS.SqlServerTask;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace WelvaVan.CMS.Web.Sites.elravel.ascx
{
	public partial class index : System.Web.UI.UserControl
	{
		public string basepath = "";
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			basepath = WelvaVan.CMS.Config.SysConfig.BasePath;
		}
		
	}
}
